using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// The game keeps static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host program with a command script, as a player would type it, and returns its printed
/// screens.
/// </summary>
public static class HostRun
{
	public static string newDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static string run(string script, string dataDir = null, string proxy = null)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
		};
		psi.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Host.dll"));
		psi.ArgumentList.Add("--data");
		psi.ArgumentList.Add(dataDir ?? newDataDir());
		psi.ArgumentList.Add("--seed");
		psi.ArgumentList.Add("1");
		psi.Environment["http_proxy"] = proxy ?? "";
		using (Process p = Process.Start(psi)) {
			p.StandardInput.Write(script);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	/// <summary>
	/// The screen printed after each command: [0] follows the first command.
	/// </summary>
	public static string[] screens(string output)
	{
		return output.Split("\n> ").Skip(1).ToArray();
	}

	/// <summary>
	/// The screen printed after the last time that command was given (with or without its newline).
	/// </summary>
	public static string after(string output, string command)
	{
		return screens(output).Last(s => s.StartsWith(command.TrimEnd('\n') + "\n"));
	}

	/// <summary>
	/// The screen printed after the last command.
	/// </summary>
	public static string last(string output)
	{
		return output.Substring(output.LastIndexOf("-- screen --"));
	}
}
