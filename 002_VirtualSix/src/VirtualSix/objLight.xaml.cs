/*
 * A user control that exposes the brush of its inner path as its own Fill property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace VirtualSix
{
    public partial class objLight : UserControl
    {
        public objLight()
        {
            // Must run before Fill is used, since it loads the markup that creates objLightPath.
            InitializeComponent();
        }

        public Brush Fill 
        { 
            get { return this.objLightPath.Fill; } 
            set { this.objLightPath.Fill = value; } 
        }
    }
}
