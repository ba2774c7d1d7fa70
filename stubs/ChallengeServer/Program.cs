// Stand-in for the game's challenge server, which cannot be had here. It serves the six
// /GameService/ endpoints that RankManager posts its forms to, keeps the players, nicknames and
// scores in memory and computes every answer from them. Every registered player is ranked by its
// best score (ties: the earlier registered first). The ranking refreshes every --refresh-minutes
// (default 60); each refresh a player with a score may claim one reward for its rank.
// Start: dotnet run --project stubs/ChallengeServer [-- --urls http://127.0.0.1:9003 --refresh-minutes N]
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var app = builder.Build();
if (app.Urls.Count == 0 && string.IsNullOrEmpty(builder.Configuration["urls"]))
    app.Urls.Add("http://127.0.0.1:9003");
var refresh = TimeSpan.FromMinutes(double.Parse(builder.Configuration["refresh-minutes"] ?? "60"));
var started = DateTime.UtcNow;
var players = new Dictionary<string, Player>();
var gate = new object();

long Period() => (long)((DateTime.UtcNow - started) / refresh);
List<Player> Ranked() => players.Values
    .OrderByDescending(p => p.Fraction).ThenBy(p => p.Id.Length).ThenBy(p => p.Id).ToList();
int Order(Player p) => Ranked().IndexOf(p) + 1;
bool RewardWaiting(Player p) => p.Fraction > 0 && p.ClaimedPeriod != Period();
string Fail(int errorCode) => new JsonObject { ["status"] = 0, ["errorCode"] = errorCode }.ToJsonString();

void Post(string name, Func<IFormCollection, string> answer) =>
    app.MapPost("/GameService/" + name, async (HttpRequest request) =>
    {
        var form = await request.ReadFormAsync();
        lock (gate) return Results.Text(answer(form), "application/json");
    });

Post("PlayersArchive", form =>
{
    string nickname = form["nickname"];
    if (string.IsNullOrWhiteSpace(nickname)) return Fail(0);
    if (players.Values.Any(p => p.Nickname == nickname)) return Fail(2);
    var player = new Player { Id = (players.Count + 1).ToString(), Nickname = nickname, ClaimedPeriod = -1 };
    players[player.Id] = player;
    return new JsonObject { ["status"] = 1, ["id"] = player.Id }.ToJsonString();
});

Post("ChallengeTop", form =>
{
    if (!players.TryGetValue(form["id"].ToString(), out var player)) return Fail(0);
    int count = int.TryParse(form["count"], out var c) ? c : 10;
    var list = new JsonArray();
    var ranked = Ranked();
    for (int i = 0; i < ranked.Count && i < count; i++)
        list.Add(new JsonObject { ["id"] = ranked[i].Id, ["nickname"] = ranked[i].Nickname, ["fraction"] = ranked[i].Fraction, ["order"] = i + 1 });
    var left = started + refresh * (Period() + 1) - DateTime.UtcNow;
    return new JsonObject
    {
        ["status"] = 1, ["order"] = Order(player), ["fraction"] = player.Fraction,
        ["minute"] = (int)Math.Ceiling(left.TotalMinutes), ["players"] = list,
    }.ToJsonString();
});

Post("ChallengeFraction", form =>
{
    if (!players.TryGetValue(form["id"].ToString(), out var player) || !int.TryParse(form["fraction"], out var fraction))
        return Fail(0);
    player.Fraction = Math.Max(player.Fraction, fraction);
    return new JsonObject { ["status"] = 1 }.ToJsonString();
});

Post("PlayersRemind", form =>
{
    if (!players.TryGetValue(form["id"].ToString(), out var player)) return Fail(0);
    return new JsonObject { ["status"] = 1, ["reward"] = RewardWaiting(player) ? 1 : 0 }.ToJsonString();
});

Post("ChallengeReward", form =>
{
    if (!players.TryGetValue(form["id"].ToString(), out var player) || !RewardWaiting(player))
        return new JsonObject { ["status"] = 0, ["errorCode"] = 0, ["reward"] = new JsonObject { ["money"] = 0, ["ganoderma"] = 0 } }.ToJsonString();
    player.ClaimedPeriod = Period();
    int order = Order(player);
    int money = order == 1 ? 3000 : order <= 3 ? 2000 : order <= 10 ? 1000 : 500;
    int ganoderma = order == 1 ? 3 : order <= 3 ? 2 : order <= 10 ? 1 : 0;
    return new JsonObject { ["status"] = 1, ["reward"] = new JsonObject { ["money"] = money, ["ganoderma"] = ganoderma } }.ToJsonString();
});

Post("PlayersLottery", form =>
{
    if (!players.ContainsKey(form["id"].ToString())) return Fail(0);
    return new JsonObject { ["status"] = 1, ["reward"] = Random.Shared.Next(1, 7) }.ToJsonString();
});

app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("ChallengeServer listening on " + string.Join(" ", app.Urls)));
app.Run();

class Player
{
    public string Id, Nickname;
    public int Fraction;
    public long ClaimedPeriod;
}
