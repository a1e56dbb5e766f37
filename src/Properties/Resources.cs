/*
 * Exposes the embedded w.png banner; every read of w builds a new Bitmap from the manifest stream,
 * so each caller gets its own image.
 */
namespace eNetBoot.Properties
{
    using System.Drawing;

    /// <summary>
    /// 强类型资源类
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// 引导界面横幅（空白占位图，程序目录下的boot.jpg可替换）
        /// </summary>
        internal static Bitmap w
        {
            get
            {
                return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("eNetBoot.Properties.w.png"));
            }
        }
    }
}
