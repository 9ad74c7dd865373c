// The engine's part: loads the board, runs its frames and plays the player's touches, typed one a line.
var player = new Player(new Board());
System.Console.WriteLine(player.Show());
string command;
while ((command = System.Console.ReadLine()) != null)
{
    if (string.IsNullOrWhiteSpace(command))
    {
        continue;
    }
    if (!player.Run(command))
    {
        return;
    }
    System.Console.WriteLine("> " + command);
    System.Console.WriteLine(player.Show());
}
UnityEngine.EngineLoop.Quit();
