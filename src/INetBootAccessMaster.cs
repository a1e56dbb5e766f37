namespace Quaridor.Client.eNetBoot
{
    /// <summary>
    /// 引导程序访问总调度服务器的接口（由总调度服务器实现）
    /// </summary>
    public interface INetBootAccessMaster
    {
        /// <summary>
        /// 获取总调度服务器的主机名
        /// </summary>
        string OnGetMasterServerHostName();

        /// <summary>
        /// 获取文件更新服务器信息，格式：信道|主机|端口
        /// </summary>
        string OnGetFileUpdateService(string sParam, ref string errMsg);

        /// <summary>
        /// 获取企业个性化登录信息，格式：""、"false|..."或"true|dll文件名|类全名"
        /// </summary>
        string OnGetCIDCustomLogin(string sCID, ref string errMsg);
    }
}
