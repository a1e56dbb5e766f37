using System.Collections.Generic;

namespace Quaridor.Client.eNetBoot
{
    /// <summary>
    /// 企业个性化登录界面接口（plug目录下的插件实现）
    /// </summary>
    public interface IMyCustomLogin
    {
        /// <summary>
        /// 总调度服务器参数：masterchannel、masterport、masterserviceip、cid、lastuser
        /// </summary>
        Dictionary<string, string> MasterNodeDict { get; set; }

        /// <summary>
        /// 显示个性化登录界面
        /// </summary>
        void OnCallShowLoginForm();
    }
}
