// Stand-in for the on-screen joystick asset's input manager: reads the axes the host sets on Input.
namespace CnControls {
	public static class CnInputManager {
		public static float GetAxis(string axisName) => UnityEngine.Input.axes.TryGetValue(axisName, out var v) ? v : 0;
	}
}
