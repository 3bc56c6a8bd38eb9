namespace Privifen.TalsaVel.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Privifen.TalsaVel.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap downleftArrowActive { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("downleftArrowActive"); } }
        internal static System.Drawing.Bitmap downLeftArrowInactive { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("downLeftArrowInactive"); } }
        internal static System.Drawing.Bitmap downRightArrowActive { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("downRightArrowActive"); } }
        internal static System.Drawing.Bitmap downRightArrowInactive { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("downRightArrowInactive"); } }
        internal static System.Drawing.Bitmap xO { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("xO"); } }
        internal static System.Drawing.Bitmap redX { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("redX"); } }
        internal static System.Drawing.Bitmap rightArrow { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("rightArrow"); } }
    }
}
