// The start: does the script host's part for SimeonRepoV and plays the game's part for one job.
using System;
using System.IO;
using System.Windows.Forms;
using GTA;
using GTA.Math;

static class Program
{
    static void Main()
    {
        // The host loads scripts from the game's scripts folder and runs them in the game's folder.
        Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        Game.Player.Character.Model = new Model(225514697); // Michael
        Game.Player.Character.Position = new Vector3(100, -1000, 27);
        Console.WriteLine("Money before: " + Game.Player.Money);

        var script = new SimeonRepoV();
        script.RaiseTick(); // away from the dealership: the intro the first time, and Simeon's blip

        Game.Player.Character.Position = new Vector3(-15.97843f, -1093.934f, 26.67205f);
        script.RaiseTick(); // at the dealership: the help text

        script.RaiseKeyDown(new KeyEventArgs(Keys.E));
        Game.PressedControl = GTA.Control.Context;
        script.RaiseTick(); // the job starts
        Game.PressedControl = null;
        script.RaiseKeyUp(new KeyEventArgs(Keys.E));
        script.RaiseTick(); // the car and its driver are spawned

        var car = World.GetAllVehicles()[0];
        Console.WriteLine("The player gets into the car.");
        Game.Player.Character.CurrentVehicle = car;
        script.RaiseTick();

        Console.WriteLine("The player drives it back, with a few dents, and stops at the drop-off point.");
        car.Health -= 50;
        car.Position = new Vector3(-28.2178f, -1082.585f, 26.60989f);
        car.Speed = 0;
        script.RaiseTick(); // delivery and pay
        script.RaiseTick(); // clean-up
        Console.WriteLine("Money after: " + Game.Player.Money);
    }
}
