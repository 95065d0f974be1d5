/*
 * Data the client and the game server exchange as JSON (LitJson's JsonMapper on the client).
 */
namespace MobaCommon.Dto
{
    public class AccountDto
    {
        public string Account { get; set; }
        public string Password { get; set; }
    }

    public class PlayerDto
    {
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 段位
        /// </summary>
        public int division { get; set; }
    }
}
