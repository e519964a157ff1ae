using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the console host afresh and feeds it commands, as a player at the console
/// would, then reads the game's own state.
/// </summary>
public abstract class HostTest
{
	protected Host host;
	protected string started;

	protected HostTest()
	{
		Start(null);
	}

	/// <summary>
	/// Starts again with these saved settings ("key=value", whole numbers).
	/// </summary>
	protected void StartWith(params string[] prefs)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs.Select(p => p.Split('=')).Select(p => p[0] + "\ti\t" + p[1]));
		Start(file);
	}

	void Start(string prefs)
	{
		host = new Host(7, prefs);
		started = host.Start();
	}

	protected string Run(params string[] lines)
	{
		var output = new StringBuilder();
		foreach (string line in lines) output.Append(host.Run(line));
		return output.ToString();
	}

	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static int Stars => IStore.GetBalance("vc");

	protected static GameObject Named(string name) => StandIn.Objects.FirstOrDefault(o => o.name == name);

	protected static T Active<T>() where T : Component =>
		StandIn.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c);
}
