/*
 * The launcher's entry point swaps a downloaded ~eNetBoot.dll into place, then runs Boot to show
 * the boot form.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Quaridor.Client.eNetBoot
{
    static class Program
    {
        /// <summary>
        /// 客户端启动入口
        /// </summary>
        [STAThread]
        static void Main()
        {
            //更新下载的引导程序(~eNetBoot.dll)在加载eNetBoot之前替换
            string myBootFile = AppDomain.CurrentDomain.BaseDirectory + "eNetBoot.dll";
            string myNewBootFile = AppDomain.CurrentDomain.BaseDirectory + "~eNetBoot.dll";
            if (File.Exists(myNewBootFile))
            {
                if (File.Exists(myBootFile))
                {
                    File.Delete(myBootFile);
                }
                File.Move(myNewBootFile, myBootFile);
            }
            OnShowNetBootForm();
        }

        /// <summary>
        /// NoInlining keeps Boot's assembly from being resolved while Main is compiled, so the file
        /// swap happens before eNetBoot.dll loads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnShowNetBootForm()
        {
            new Boot().OnShowNetBootForm();
        }
    }
}
