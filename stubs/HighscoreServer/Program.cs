// Stand-in for the game's online high-score server, which can't be had here: it keeps the scores it is
// sent in memory. Start it with --urls http://127.0.0.1:PORT and run the game with
// http_proxy=http://127.0.0.1:PORT, so that the game's own URLs reach it.
var app = WebApplication.CreateBuilder(args).Build();
var scores = new List<(string name, int score)>();

// Routed on the last path segment: addscore.php?name=NAME&score=SCORE stores a score, and display.php
// answers "name;score;name;score;..." with all of them, best first.
app.Run(async context =>
{
    string page = context.Request.Path.Value!.Split('/').Last();
    if (page == "addscore.php" && int.TryParse(context.Request.Query["score"], out int score))
    {
        lock (scores)
            scores.Add((context.Request.Query["name"].ToString(), score));
        await context.Response.WriteAsync("stored");
    }
    else if (page == "display.php")
    {
        string list;
        lock (scores)
            list = string.Join(";", scores.OrderByDescending(s => s.score).Select(s => s.name + ";" + s.score));
        await context.Response.WriteAsync(list);
    }
    else
        context.Response.StatusCode = 404;
});
app.Run();
