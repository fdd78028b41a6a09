using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.IO;
using System.Xml;
using System.Windows.Markup;

namespace LanlaNex
{
    public class OBRAVOViewport3D : System.Windows.Controls.Viewport3D
    {

        /// <summary>
        /// Viewport presently loaded by user
        /// </summary>
        public bool Locked
        {
            get { return cLocked; }
            set { cLocked = value; }
        }
        private bool cLocked = false;

        public OBRAVOViewport3D() : base()
        {

        }

        /// <summary>
        /// Round-trips through XamlWriter and XamlReader, as OBRAVOViewport3DtoBitmap.Clone does, so
        /// the copy has its own camera and child visuals.
        /// </summary>
        public OBRAVOViewport3D Clone ()
        {
            return (OBRAVOViewport3D)(XamlReader.Load(XmlReader.Create(new StringReader(XamlWriter.Save(this)))));
        }


        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);
            return;
        }
    }

}
