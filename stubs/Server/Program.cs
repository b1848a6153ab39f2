// Stand-in for the app's servers (forecast API, geocoder, backend): the command-line start.
// dotnet run --project stubs/Server [--urls http://127.0.0.1:5080] [--min-version 9.0]
using Standin.Server;

var app = StandinServer.Start(null, args);
Console.WriteLine("Stand-in server listening on " + string.Join(", ", app.Urls));
app.WaitForShutdown();
