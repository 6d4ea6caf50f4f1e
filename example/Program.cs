/*
 * Shows the G4 helpers from the command line: it copies a source directory into a target, then
 * prints the local endpoint, a random name and a JSON object, logs the copy, and catches a plugin
 * exception.
 */
using System;
using System.Text.Json;

using G4.Exceptions;
using G4.Extensions;

using Microsoft.Extensions.Logging;

if (args.Length < 2)
{
    throw new CliParameterMissingException("Usage: dotnet run --project example -- <source> <target>");
}

G4Utilities.CopyDirectory(args[0], args[1]);
Console.WriteLine($"Copied {args[0]} into {args[1]}");

var endpoint = G4Utilities.GetLocalEndpoint();
// An empty endpoint string means no IPv4 address was found.
Console.WriteLine(endpoint.Length > 0 ? $"Local endpoint: {endpoint}" : "This host has no IPv4 address");

var name = G4Utilities.NewRandomAlphanumericName("job-", 3, 5);
Console.WriteLine($"Random name: {name}");
Console.WriteLine(JsonSerializer.Serialize(new { Source = args[0], Target = args[1], Name = name }, G4Utilities.NewJsonSettings()));

// NewLogger returns null when its settings can't be read.
var logger = G4Utilities.NewLogger<Program>();
logger?.LogInformation("Copied {Source} into {Target}", args[0], args[1]);

try
{
    // The second argument becomes the reported StackTrace, so the printed trace is this text
    // rather than this program's frames.
    throw new ExternalPluginException("The plugin failed", "at Plugin.Run() in plugin.cs:line 7");
}
catch (G4Exception exception)
{
    Console.WriteLine($"{exception.Message}: {exception.StackTrace}");
}
