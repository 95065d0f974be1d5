/*
 * Extends the SDK user record with game progress fields and maps each field to a JSON key of the
 * same name. write and readFields list the same eleven keys after the base fields, so a field
 * added to one must also be added to the other to survive a round trip. init prepares a fresh
 * record before signup.
 */
using cn.bmob.io;

public class BmobUserData : BmobUser
{

    public BmobInt division { set; get; }
    public BmobInt grade { set; get; }
    public BmobInt level { set; get; }
    public string name { set; get; }
    public BmobInt exp { set; get; }
    public BmobInt coin { set; get; }
    public BmobInt version { set; get; }
    public string prop { set; get; }
    public BmobInt win { set; get; }
    public BmobInt fight { set; get; }
    public BmobInt winpercent { set; get; }

    public override void write(BmobOutput output, bool all)
    {
        base.write(output, all);
        output.Put("grade", this.grade);
        output.Put("name", this.name);
        output.Put("prop", this.prop);
        output.Put("exp", this.exp);
        output.Put("version", this.version);
        output.Put("coin", this.coin);
        output.Put("level", this.level);
        output.Put("win", this.win);
        output.Put("fight", this.fight);
        output.Put("winpercent", this.winpercent);
        output.Put("division", this.division);
    }

    public override void readFields(BmobInput input)
    {
        base.readFields(input);
        this.grade = input.getInt("grade");
        this.name = input.getString("name");
        this.prop = input.getString("prop");
        this.exp = input.getInt("exp");
        this.version = input.getInt("version");
        this.coin = input.getInt("coin");
        this.level = input.getInt("level");
        this.win = input.getInt("win");
        this.fight = input.getInt("fight");
        this.winpercent = input.getInt("winpercent");
        this.division = input.getInt("division");
    }

    /// <summary>
    /// The name is built from GameData.firstUserName plus the last five characters of
    /// GameData.lasName; for example, lasName 123456789 gives the suffix 56789. lasName must have
    /// at least five characters. division, prop, win, fight and winpercent are left unchanged.
    /// </summary>
    public void init(string name = "luke", int grade = 0, int exp = 0, int coin = 0, int version = 0, int level = 1)
    {
        this.name = GameData.firstUserName + GameData.lasName.Substring(GameData.lasName.Length - 5);

        this.grade = grade; this.exp = exp; this.coin = coin; this.version = version; this.level = level;
    }

}
