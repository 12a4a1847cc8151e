/*
 * Holds license data as plain settable properties: host, server and order identifiers, a list of
 * host identifiers, a text description and a handled flag. No property checks or transforms its
 * value, so a null is stored and returned as given. The three-argument constructor sets only the
 * host, order and server identifiers, and the parameterless one leaves every field at its default.
 */
namespace CommunicationComponents
{
    public class LicenseInfoRecord
    {
        private string _hostId;
        /// <summary>
        /// Starts false until a caller sets Handled.
        /// </summary>
        private bool m_handled;
        private string m_orderid;
        private string m_serverid;
        private string[] m_hostidtable;
        private string m_textinfo;
        /// <summary>
        /// 文本型的许可描述信息
        /// </summary>
        public string TextInfo
        {
            get { return m_textinfo; }
            set { m_textinfo = value; }
        }
        /// <summary>
        /// 主要用于UDP服务器或客户端端的软件注册。
        /// </summary>
        public LicenseInfoRecord()
        {
        }
        /// <summary>
        /// 实例从一个硬件特征码构造一个LicenseInfo实例
        /// </summary>
        /// <param name="hostid">硬件特征码</param>
        /// <param name="orderid">授权订单号</param>
        /// <param name="serverid">UDP服务器端特征码</param>
        public LicenseInfoRecord(string hostid, string orderid, string serverid)
        {
           
            // TextInfo, HostIdTable and Handled keep their defaults here.
            this._hostId = hostid;
            this.m_orderid = orderid;
            this.m_serverid = serverid;

        }

        /// <summary>
        /// 硬件特征码
        /// </summary>
        public string HostId
        {
            get { return _hostId; }
            set { _hostId = value; }
        }

        /// <summary>
        /// Returns the stored array itself rather than a copy, so callers that change its elements
        /// change the record.
        /// </summary>
        public string[] HostIdTable
        {
            get { return m_hostidtable; }
            set { m_hostidtable = value; }
        }

        /// <summary>
        /// UDP服务器端软件的特征码
        /// </summary>
        public string ServerHostId
        {
            get { return m_serverid; }
            set { m_serverid = value; }
        }

        /// <summary>
        /// UDP服务器端软件的序列号。
        /// </summary>
        public string OrderId
        {
            get { return m_orderid; }
            set { m_orderid = value; }
        }
        /// <summary>
        /// 表示查询操作已完成。
        /// </summary>
        public bool Handled
        {
            get
            {
                return this.m_handled;
            }
            set
            {
                this.m_handled = value;
            }
        }

    }
}
