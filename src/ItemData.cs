/// <summary>
/// 排行榜上的一个玩家: 服务器的id, 昵称, 成绩(米), 服务器给的名次, 以及在列表中的位置
/// </summary>
public class ItemData
{
    public string UserId;
    public string userName;
    public int score;
    public int order;
    public int position;

    /// <summary>
    /// The four-argument constructor leaves position at 0; this one runs that constructor first and
    /// then sets position, so order and position stay separate values.
    /// </summary>
    public ItemData(string UserId, int position, string userName, int score, int order)
        : this(UserId, userName, score, order)
    {
        this.position = position;
    }

    public ItemData(string UserId, string userName, int score, int order)
    {
        this.UserId = UserId;
        this.userName = userName;
        this.score = score;
        this.order = order;
    }
}
