/*
 * Codes the client and the game server agree on. AreaCode names the operation code of a request
 * (PhotonManager routes replies with code 0 to the account receiver); OpCode names the sub-code
 * that travels under key 80. OpCode has no namespace: AccountReceiver and ConnectState use it
 * without a using directive.
 */
namespace MobaCommon.Config
{
    public class AreaCode
    {
        /// <summary>
        /// 账号相关
        /// </summary>
        public const byte Account = 0;
    }
}

public class OpCode
{
    /// <summary>
    /// 登录 (param 0: AccountDto as JSON)
    /// </summary>
    public const byte Login = 0;
    /// <summary>
    /// 注册 (param 0: account, param 1: password)
    /// </summary>
    public const byte Register = 1;
}
