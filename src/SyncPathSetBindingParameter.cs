/*
 * Ninject parameter that carries an ILocation into the resolution of a SyncPathSet. Its value is
 * null and it is not inherited by child resolutions. Consumers read the Location property instead.
 */
using Ninject.Parameters;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public class SyncPathSetBindingParameter : Parameter
    {
        public SyncPathSetBindingParameter(ILocation location)
            : base("SyncPathSetBindingParameter", (object)null, false)
        {
            this.Location = location;
        }

        public ILocation Location { get; private set; }
    }
}
