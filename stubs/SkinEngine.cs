// Stand-in for the commercial skin library Sunisoft.IrisSkin, which no package registry serves.
// It holds the settings that TFrmSetContent gives it, draws no skin and checks nothing.
using System.ComponentModel;
using System.IO;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        public SkinEngine(Component owner)
        {
        }

        public string SerialNumber { get; set; }
        public string SkinFile { get; set; }
        public Stream SkinStreamMain { get; set; }
    }
}
