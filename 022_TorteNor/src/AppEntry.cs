/*
 * Runs the same initialization call from the static constructor and Main, then starts
 * TorteNor.Program.Main.
 */
using System;
using Fyg39O2IHvuESp5kIgr;

internal sealed class AppEntry
{
	static AppEntry()
	{
		wGCR9c22ul2e3djsBqX.lLHifFIsCLsZtjvFfN0i();
	}

	[System.STAThread]
	static void Main()
	{
		wGCR9c22ul2e3djsBqX.lLHifFIsCLsZtjvFfN0i();
		TorteNor.Program.Main();
	}
}
