// Stand-in for the Unity engine (UnityEngine): KeyCode, the keyboard keys src/ names.
namespace UnityEngine
{
	public enum KeyCode { None = 0, A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, I = 105, K = 107, L = 108, M = 109, N = 110, O = 111, Q = 113, S = 115, U = 117, V = 118, X = 120, Y = 121, Space = 32 }
}
