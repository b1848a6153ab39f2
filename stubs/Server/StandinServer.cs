// Stand-in for the app's servers (forecast API, geocoder, backend): builds and starts the one
// minimal API on 127.0.0.1 that answers every request the app sends, whatever host it names.
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http.Json;

namespace Standin.Server;

public static class StandinServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    /// <summary>
    /// Starts the stand-in server and returns the running app. url may use port 0; app.Urls then
    /// holds the bound address. Without url, --urls from args or http://127.0.0.1:5080 is used.
    /// args also take --min-version X (forces UpdateRequired for app versions below X).
    /// </summary>
    public static WebApplication Start(string url, params string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args ?? Array.Empty<string>(),
            ContentRootPath = AppContext.BaseDirectory
        });
        builder.WebHost.UseUrls(url ?? builder.Configuration["urls"] ?? DefaultUrl);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.Configure<JsonOptions>(o =>
        {
            // Keys exactly as the app's DTOs name them (no camel-casing).
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.DictionaryKeyPolicy = null;
        });

        var data = new StandinData(Environment.GetEnvironmentVariable("STANDIN_SERVER_DATA")
                                   ?? Path.Combine(AppContext.BaseDirectory, "StandinServerData"));
        var state = new StandinState
        {
            MinVersion = builder.Configuration["min-version"] ?? Environment.GetEnvironmentVariable("STANDIN_MIN_VERSION")
        };
        builder.Services.AddSingleton(data);
        builder.Services.AddSingleton(state);

        var app = builder.Build();

        // The app's geocoder route yields "//geocoder/api": repeated slashes count as one.
        app.Use((ctx, next) =>
        {
            var path = ctx.Request.Path.Value ?? "";
            if (path.Contains("//"))
                ctx.Request.Path = Regex.Replace(path, "/{2,}", "/");
            state.LogRequest(ctx.Request.Method + " " + ctx.Request.Path + ctx.Request.QueryString);
            return next();
        });
        app.UseRouting();

        ForecastRoutes.Map(app);
        GeocoderRoutes.Map(app);
        BackendRoutes.Map(app);
        ToolkitRoutes.Map(app);

        app.MapGet("/standin/state", (StandinState s) => Results.Json(s.Snapshot()));

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }
}
