using System;
using Xunit.Runner.InProc.SystemConsole;

namespace CubeBrowserConfiguration.Tests
{
	/// <summary>
	/// Runs the tests, then ends the process with Environment.Exit. When Main returns, Mono
	/// aborts the threads that are left, and its timer thread can then die with an exception
	/// that fails a run in which every test passed.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			Environment.Exit(ConsoleRunner.Run(args).GetAwaiter().GetResult());
		}
	}
}
