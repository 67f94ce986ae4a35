/*
 * Plain data for one changeset; Id and PrevCsetId stay -1 until set, and Comment starts empty.
 */
using System;

namespace Codice.Client.Extension
{    
    public class PlasticChangeset
    {
        public long Id = -1;
        public string Repository;
        public string Owner;
        public DateTime Date;
        public string Branch;
        public string Comment = "";

        public long PrevCsetId = -1;
        public PlasticItem[] Items;
    }
}
