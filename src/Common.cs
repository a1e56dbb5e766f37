/*
 * Resolves a host name through DNS into a list of address strings, reporting any failure through
 * resultMsg instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Quaridor.Client.eNetBoot
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 获取主机对应的IP地址，失败时resultMsg返回原因
        /// </summary>
        public static List<string> GetIpByHostName(string sHostName, ref string resultMsg)
        {
            List<string> myIpList = new List<string>();
            try
            {
                foreach (IPAddress myIp in Dns.GetHostAddresses(sHostName))
                {
                    myIpList.Add(myIp.ToString());
                }
            }
            catch (Exception ex)
            {
                // Only set on failure, when the list comes back empty; on success resultMsg keeps
                // whatever the caller passed in.
                resultMsg = ex.Message;
            }
            return myIpList;
        }
    }
}
