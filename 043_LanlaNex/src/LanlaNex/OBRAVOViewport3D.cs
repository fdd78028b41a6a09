using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows;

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
        /// MemberwiseClone gives a shallow copy: the clone shares the Children collection, the
        /// camera and every other reference with this viewport.
        /// </summary>
        public OBRAVOViewport3D Clone ()
        {
            return this.MemberwiseClone() as OBRAVOViewport3D;
        }


        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);
            return;
        }
    }

}
