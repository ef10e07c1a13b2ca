namespace UI.Properties
{
    /// <summary>
    /// The icons and images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon easylabBasic
        {
            get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("easylabBasic"))); }
        }

        internal static global::System.Drawing.Icon bellelin
        {
            get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("bellelin"))); }
        }

        internal static global::System.Drawing.Bitmap disconnect_32px
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("disconnect_32px"))); }
        }

        internal static global::System.Drawing.Bitmap connect_established_32px
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("connect_established_32px"))); }
        }
    }
}
