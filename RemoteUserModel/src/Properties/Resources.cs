namespace Remote.UserModel.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 强类型资源类（Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The instance is created on first use and then reused for every lookup.
                if (resourceMan == null)
                {
                    // The base name must match the embedded resource name, so renaming this
                    // namespace or the resx breaks every lookup below.
                    resourceMan = new ResourceManager("Remote.UserModel.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap _1账号注册
        {
            // GetObject gives null for a name that is not in the resources, so this property then
            // returns a null Bitmap.
            get { return (Bitmap)ResourceManager.GetObject("_1账号注册"); }
        }

        internal static Bitmap _2重置登录密码
        {
            get { return (Bitmap)ResourceManager.GetObject("_2重置登录密码"); }
        }
    }
}
