// Stand-in for the game-centre sign-in service (not rebuilt): each call writes one line.
using UnityEngine;

public static class GoogleGameCenter
{
    public static void showAcievements() { Debug.Log("GoogleGameCenter achievements"); }
    public static void showLeaderboard(string id) { Debug.Log("GoogleGameCenter leaderboard " + id); }
}
