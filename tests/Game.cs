using System.Diagnostics;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the built start as its own process in a working folder (a new one unless given, so that
/// saved prefs start empty), writes the commands to it and returns what it printed.
/// </summary>
static class Game
{
	public static string Run(string folder, IEnumerable<string> commands)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using var process = Process.Start(start);
		process.StandardInput.Write(string.Join("\n", commands) + "\n");
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	public static string Run(params string[] commands) { return Run(NewFolder(), commands); }
	public static string Run(string[] first, params string[] then) { return Run(NewFolder(), first.Concat(then)); }
	public static string NewFolder() { return Directory.CreateTempSubdirectory().FullName; }

	/// <summary>
	/// The menu path with team A, a fight type (0, 1, 2) and the picks, up to arena selection.
	/// </summary>
	public static string[] Menu(int fightType, params int[] picks)
	{
		return new[] { "MainMenus.PlayGame", "MainMenus.SelectTeam 0", "wait 1.4", "MainMenus.SelectFightingType " + fightType, "wait 1.4" }
			.Concat(picks.Select(p => "MainMenus.SelectPlayer " + p)).ToArray();
	}

	/// <summary>
	/// The menu path, then GameStart and the loading screen, so that the fight has begun.
	/// </summary>
	public static string[] Fight(int fightType, params int[] picks)
	{
		return Menu(fightType, picks).Concat(new[] { "MainMenus.GameStart", "wait 2.5" }).ToArray();
	}

	public static string[] Spawned(string output, string prefix)
	{
		return Regex.Matches(output, @"spawned (" + prefix + @"\d\(Clone\))").Select(m => m.Groups[1].Value).ToArray();
	}

	/// <summary>
	/// Asserts that the lines stand in the output in this order.
	/// </summary>
	public static void InOrder(string output, params string[] lines)
	{
		int at = 0;
		foreach (var line in lines)
		{
			int found = ("\n" + output).IndexOf("\n" + line + "\n", at);
			Xunit.Assert.True(found >= 0, "missing, or out of order: " + line + "\n" + output);
			at = found + line.Length;
		}
	}
}
