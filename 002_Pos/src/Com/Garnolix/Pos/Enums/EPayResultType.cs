namespace Com.Garnolix.Pos.Enums
{
    public enum EPayResultType
    {
        /// <summary>
        /// 未定
        /// </summary>
        Undetermined = 0,
        Success,
        Fail,
        Paying,
        TimeOut,

        /// <summary>
        /// 等待结算
        /// </summary>
        Ready
    }
}
