// Stand-in for the engine's KeyCode: the letter keys.
namespace UnityEngine;

public enum KeyCode
{
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}
