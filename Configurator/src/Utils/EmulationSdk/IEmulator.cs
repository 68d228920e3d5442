/*
 * Drives an emulator: copying an assembly, running it, raising its window, building an installer,
 * and installing or uninstalling. Most methods return success as a bool and report failure text
 * through errorMsg. Install and Uninstall also hand back the started Process and can wait for it
 * to exit.
 */
using System.Diagnostics; 

namespace Configurator.Utils.EmulationSdk
{
	interface IEmulator
	{
		bool CopyAssembly(out string errorMsg, string pathToAssembly);
		bool RunAgentPlus(out string errorMsg);
		bool BringEmulatorWindowToTop();
		bool CreateInstaller(out string errorMsg, string newFile, string initFile, string dbFile);
		bool Install(out string errorMsg, string filePath, out Process process, bool waitForExit);
		bool Uninstall(out string errorMsg, out Process process, bool waitForExit);
	}
}
