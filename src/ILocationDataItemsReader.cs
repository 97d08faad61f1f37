/*
 * Returns the data items read from a solution's XML document.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public interface ILocationDataItemsReader
    {
        IEnumerable<IDataItem> GetLocationDataItems(XDocument solutionFile);
    }
}
