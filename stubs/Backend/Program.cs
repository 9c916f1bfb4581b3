// Runs the server stand-in: dotnet run --project stubs/Backend [--urls http://host:port]
Backend.BackendServer.Create(args).Run();
