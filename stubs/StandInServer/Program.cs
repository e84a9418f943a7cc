// Stand-in web program for servers that cannot be had here; start it bound to 127.0.0.1:
//   dotnet StandInServer.dll --urls http://127.0.0.1:5320 --kullanici USER --sifre PASSWORD
// - The M320 ERP web API: POST /token reads the body as form text whatever its content type and,
//   for the user and password given at start, answers a new bearer token; every /api/... call
//   needs "Authorization: Bearer <a token it issued>", else 401, and answers JSON echoing the
//   path, the query values and the posted form fields.
// - The public-IP page: GET / answers "Current IP Address: <caller's address>". Callers reach it
//   as the http_proxy of their run.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.WebUtilities;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
string kullanici = app.Configuration["kullanici"];
string sifre = app.Configuration["sifre"];
var tokenlar = new ConcurrentDictionary<string, bool>();

app.MapPost("/token", async (HttpContext ctx) =>
{
    string govde = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
    var form = QueryHelpers.ParseQuery(govde);
    if (form["grant_type"] != "password" || kullanici == null || form["username"] != kullanici || form["password"] != sifre)
        return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
    string token = Guid.NewGuid().ToString("N");
    tokenlar[token] = true;
    return Results.Json(new { access_token = token });
});

app.Map("/api/{**yol}", async (HttpContext ctx) =>
{
    string yetki = ctx.Request.Headers.Authorization.ToString();
    if (!yetki.StartsWith("Bearer ") || !tokenlar.ContainsKey(yetki.Substring(7).Trim()))
        return Results.StatusCode(401);
    var form = new Dictionary<string, string>();
    if (ctx.Request.HasFormContentType)
        foreach (var alan in await ctx.Request.ReadFormAsync())
            form[alan.Key] = alan.Value.ToString();
    return Results.Json(new
    {
        yol = ctx.Request.Path.Value,
        sorgu = ctx.Request.Query.ToDictionary(q => q.Key, q => q.Value.ToString()),
        form
    });
});

app.MapGet("/", (HttpContext ctx) => "Current IP Address: " + ctx.Connection.RemoteIpAddress);

app.Run();
