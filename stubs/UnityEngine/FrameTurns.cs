// Gives the engine stand-in's parts their turns in the frame (see EngineLoop): input before Update;
// physics and then rendering after LateUpdate; the immediate-mode GUI in the GUI turn; and a fresh start
// for each when the world is emptied.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class FrameTurns
	{
#pragma warning disable CA2255 // the stand-in library wires itself when it is loaded
		[ModuleInitializer]
		internal static void Wire()
		{
			EngineLoop.BeforeUpdate += Input.Advance;
			EngineLoop.AfterLateUpdate += Physics.Step;
			EngineLoop.AfterLateUpdate += Camera.Render;
			EngineLoop.GUIPhase += GUI.Run;
			EngineLoop.Resetting += Input.Clear;
			EngineLoop.Resetting += Physics.Clear;
			EngineLoop.Resetting += GUI.Clear;
			EngineLoop.Resetting += RenderSettings.Clear;
		}
#pragma warning restore CA2255
	}
}
