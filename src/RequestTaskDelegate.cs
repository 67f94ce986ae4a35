/*
 * Delegate type that maps a list of branches to a Hashtable of results.
 */
namespace Codice.Client.Extension
{
	using System.Collections;
    
    public delegate Hashtable RequestTaskDelegate(IList branches);
}
