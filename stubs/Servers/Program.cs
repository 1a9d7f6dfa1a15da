// Stand-in for the game's web backend ("Moocoins"), for use on loopback only.
// Usage: dotnet run --project stubs/Servers -- [port] [dataFile]
// (env SERVERS_PORT / SERVERS_DATA are used when the arguments are absent).
// Further loopback stand-ins (e.g. a Photon relay in Relay.cs) can be started here too.

Backend.Start(args);
Relay.Start(args);
await Task.Delay(Timeout.Infinite);
