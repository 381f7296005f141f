// Builds the scene, then runs console lines through Host until quit or end of input, printing the
// status after each.
Scene.Build();
for (string line; (line = System.Console.ReadLine()) != null && line != "quit";)
{
    Host.Do(line);
    System.Console.WriteLine(Host.Status());
}
