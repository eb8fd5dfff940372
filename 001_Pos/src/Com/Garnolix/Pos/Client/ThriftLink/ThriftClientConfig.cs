namespace Com.Garnolix.Pos.Client.ThriftLink
{
    /// <summary>
    /// Thrift连接池配置
    /// </summary>
    public class ThriftClientConfig
    {
        public string Host { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// 最多同时借出的连接数
        /// </summary>
        public int MaxActive { get; set; }

        /// <summary>
        /// 归还后最多保留的空闲连接数，多出的连接被关闭
        /// </summary>
        public int MaxIdle { get; set; }

        /// <summary>
        /// 连接池创建时预先打开的空闲连接数
        /// </summary>
        public int MinIdle { get; set; }

        /// <summary>
        /// 连接全部借出时等待归还的时间，单位：秒
        /// </summary>
        public int MaxWait { get; set; }

        /// <summary>
        /// 借出前检查连接是否可用
        /// </summary>
        public bool ValidateOnBorrow { get; set; }

        /// <summary>
        /// 归还时检查连接是否可用，不可用的连接被丢弃
        /// </summary>
        public bool ValidateOnReturn { get; set; }
    }
}
