using System.Collections.Generic;
using System.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a session through the start (example/) in a process of its own, as a player would.
/// </summary>
static class GameRun {

	/// <summary>
	/// From the first opening to the mode menu.
	/// </summary>
	public static readonly string[] ToModeMenu = { "wait 6.1", "click Play", "wait 0.1" };

	public static string Play(params string[] commands) {
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"");
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		using (Process process = Process.Start(info)) {
			process.StandardInput.Write(string.Join("\n", commands) + "\n");
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	public static string Play(string[] start, params string[] commands) {
		List<string> all = new List<string>(start);
		all.AddRange(commands);
		return Play(all.ToArray());
	}

	/// <summary>
	/// What each "show" printed, in order.
	/// </summary>
	public static List<string> Shows(string output) {
		List<string> shows = new List<string>();
		foreach (string part in output.Split("> show\n")[1..]) {
			int end = part.IndexOf("\n> ");
			shows.Add(end < 0 ? part : part.Substring(0, end));
		}
		return shows;
	}
}
