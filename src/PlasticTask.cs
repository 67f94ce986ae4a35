/*
 * Holds a task loaded from an issue tracker, plus helpers to sort tasks and link them to branches.
 * Text fields pass through StripHtmlTags when assigned, so they never hold null, while Id and
 * RepName are stored as given. Two tasks are equal when their ids are equal, and the hash follows
 * the id, so tasks work as hash keys.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using Codice.Utils;

namespace Codice.Client.Extension
{
    public class PlasticTask
    {
        public string Id
        {
            get { return mId; }
            set { mId = value; }
        }
        public string Title
        {
            get { return mTitle; }
            set { mTitle = StripHtmlTags(value); }
        }
        public string Description
        {
            get { return mDescription; }
            set { mDescription = StripHtmlTags(value); }
        }
        public string Status
        {
            get { return mStatus; }
            set { mStatus = StripHtmlTags(value); }
        }
        public virtual string Owner
        {
            get { return mOwner; }
            set { mOwner = StripHtmlTags(value); }
        }

        public string RepName
        {
            get { return mRepName; }
            set { mRepName = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj is PlasticTask && string.Equals(((PlasticTask)obj).Id, Id))
                return true;

            return false;
        }
        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }
        public override string ToString()
        {
            return Id + " - " + Title;
        }
        /// <summary>
        /// Tags are removed before entities are decoded, so encoded markup survives as text.
        /// Example: "&lt;b&gt;Fix&lt;/b&gt; &amp;amp; &amp;lt;i&amp;gt;" becomes "Fix &amp;
        /// &lt;i&gt;".
        /// </summary>
        private string StripHtmlTags(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            if (text == string.Empty)
            {
                return string.Empty;
            }
            string s = Regex.Replace(text, @"<(.|\n)*?>", string.Empty);
            return ExtensionServices.DecodeHTMLSpecialChars(s);
        }

        string mId;
        string mTitle;
        string mDescription;
        string mStatus;
        string mOwner;
        string mRepName;
    }

    public class PlasticTaskIdComparer : IComparer
    {
        /// <summary>
        /// Anything that is not a PlasticTask counts as null and sorts first. Ids compare as
        /// case-insensitive strings, so "10" sorts before "9".
        /// </summary>
        public int Compare(object x, object y)
        {
            PlasticTask t1 = x as PlasticTask;
            PlasticTask t2 = y as PlasticTask;
            if (t1 == null)
                return (t2 == null) ? 0 : -1;
            if (t2 == null)
                return 1;
            return mStrComparer.Compare(t1.Id, t2.Id);
        }

        CaseInsensitiveComparer mStrComparer = new CaseInsensitiveComparer();
    }

    public class PlasticTaskConfiguration
    {
        public long TaskId;
        public string PlasticPrefix;
        public string ReposiotyName = null;
    }
}
