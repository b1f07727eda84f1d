// Stand-in for the label-queue web service that LabelPrint talks to, which can't be had here.
// It serves over HTTPS, under /api/index.php/, the routes the program's callers use, on its own data
// (seeded from data.json, kept in memory while it runs): sign-in at auth/login, and for each table
// (config, labelqueue, xref) {table}/many, {table}/{id}, {table}/one/{id}, {table}/create,
// {table}/update and {table}/delete. Every answer is the envelope {success, message, data}.
// Start: bash stubs/LabelQueueService/run.sh [https://localhost:PORT] (README).
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
string root = builder.Environment.ContentRootPath;
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate =
    X509Certificate2.CreateFromPemFile(Path.Combine(root, "cert", "localhost.crt"), Path.Combine(root, "cert", "localhost.key"))));
var app = builder.Build();

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "data.json")))!.AsObject();
// Tokens are derived from the user's credentials, so they stay valid when the stand-in restarts.
byte[] tokenKey = Encoding.UTF8.GetBytes("label-queue stand-in");
var gate = new object();

app.Map("/api/index.php/{**path}", async (HttpContext ctx, string? path) =>
{
    var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
    lock (gate)
    {
        return Results.Json(Handle(ctx.Request.Query, (path ?? "").Trim('/').Split('/'), form));
    }
});
app.Run();

JsonObject Handle(IQueryCollection query, string[] parts, IFormCollection? form)
{
    if (parts is ["auth", "login"])
        return SignIn(form?["username"].ToString(), form?["password"].ToString());
    if (!data["users"]!.AsArray().OfType<JsonObject>().Any(u => TokenOf(u) == query["token"].ToString()))
        return Fail("Token not found or expired");
    if (parts[0] == "users" || data[parts[0]] is not JsonArray table)
        return Fail($"Unknown table '{parts[0]}'");

    string key = parts[0] + "ID";
    string action = parts.Length > 1 ? parts[1] : "many";
    string select = query["select"].ToString();
    switch (action)
    {
        case "many":
            var filters = query.Where(q => q.Key != "token" && q.Key != "select").ToList();
            var rows = table.OfType<JsonObject>().Where(row => filters.All(f => Text(Field(row, f.Key)) == f.Value.ToString()));
            return Ok(new JsonArray(rows.Select(row => (JsonNode)Select(row, select)).ToArray()));
        case "create":
        case "update":
        case "delete":
            if (JsonNode.Parse(form?["record"].ToString() ?? "null") is not JsonObject record)
                return Fail("The record is missing or not JSON");
            if (action == "create")
            {
                int id = table.OfType<JsonObject>().Select(row => int.TryParse(Text(row[key]), out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
                record[key] = id;
                table.Add(record);
                return Ok(id);
            }
            var found = Find(table, key, Text(record[key]));
            if (found == null)
                return Fail($"No {parts[0]} record with {key} {Text(record[key])}");
            if (action == "delete")
                table.Remove(found);
            else
                foreach (var field in record.Where(f => f.Key != key).ToList())
                    found[field.Key] = field.Value?.DeepClone();
            return Ok(found[key]?.DeepClone());
        default:
            var one = Find(table, key, parts[^1]);
            return one == null ? Fail($"No {parts[0]} record with {key} {parts[^1]}") : Ok(Select(one, select));
    }
}

JsonObject SignIn(string? username, string? password)
{
    var user = data["users"]!.AsArray().OfType<JsonObject>()
        .FirstOrDefault(u => Text(u["username"]) == username && Text(u["password"]) == password);
    if (user == null)
        return Fail("Invalid username or password");

    return Ok(new JsonObject
    {
        ["access_token"] = TokenOf(user),
        ["refresh_token"] = Guid.NewGuid().ToString("N"),
        ["cuser"] = user["cuser"]?.DeepClone(),
        ["token_type"] = "bearer",
    });
}

// Only the fields named in select ("a,b"); a dotted name such as library.weight answers that field
// inside an object named by its prefix.
JsonObject Select(JsonObject row, string select)
{
    if (select.Length == 0)
        return row.DeepClone().AsObject();

    var result = new JsonObject();
    foreach (string name in select.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
    {
        string[] dotted = name.Split('.', 2);
        if (dotted.Length == 1)
        {
            result[name] = Field(row, name)?.DeepClone();
            continue;
        }
        if (result[dotted[0]] is not JsonObject inner)
            result[dotted[0]] = inner = new JsonObject();
        inner[dotted[1]] = (Field(row, dotted[0]) is JsonObject nested ? Field(nested, dotted[1]) : null)?.DeepClone();
    }
    return result;
}

string TokenOf(JsonObject user) =>
    Convert.ToHexString(HMACSHA256.HashData(tokenKey, Encoding.UTF8.GetBytes(Text(user["username"]) + ":" + Text(user["password"]))))[..32].ToLowerInvariant();

JsonObject? Find(JsonArray table, string key, string? id) =>
    table.OfType<JsonObject>().FirstOrDefault(row => Text(row[key]) == id);

JsonNode? Field(JsonObject row, string name) =>
    row.FirstOrDefault(f => string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase)).Value;

string? Text(JsonNode? node) =>
    node == null ? null : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();

JsonObject Ok(JsonNode? result) => new() { ["success"] = true, ["message"] = "", ["data"] = result };

JsonObject Fail(string message) => new() { ["success"] = false, ["message"] = message, ["data"] = null };
