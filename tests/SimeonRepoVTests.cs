using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GTA;
using GTA.Math;
using Xunit;

// The stand-in's world is shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives a real SimeonRepoV through its Tick as the script host does, laid out as in the game:
// the base directory is the scripts folder, the current directory the game's folder.
public class SimeonRepoVTests
{
    private const int Michael = 225514697, Franklin = -1692214353, Trevor = -1686040670;
    /// <summary>
    /// Models in the order of the price the tests expect. The car at index i pays 5000 × (i + 1),
    /// so Minivan gives 5000 and ZType, the eighteenth, gives 90000.
    /// </summary>
    private static readonly VehicleHash[] PriceOrder = { VehicleHash.Minivan, VehicleHash.Washington, VehicleHash.Vigero,
        VehicleHash.Blista, VehicleHash.Peyote, VehicleHash.Akuma, VehicleHash.Baller, VehicleHash.RapidGT2, VehicleHash.Intruder,
        VehicleHash.Bullet, VehicleHash.Banshee, VehicleHash.F620, VehicleHash.Comet2, VehicleHash.Coquette, VehicleHash.Infernus,
        VehicleHash.SabreGT, VehicleHash.Adder, VehicleHash.ZType };
    private static readonly Vector3 Away = new Vector3(100, -1000, 27);
    private static readonly Vector3 Dealership = new Vector3(-15.97843f, -1093.934f, 26.67205f);
    private static readonly Vector3 DropOff = new Vector3(-28.2178f, -1082.585f, 26.60989f);

    /// <summary>
    /// The settings file is looked for in the base directory, the scripts folder, and not in the
    /// current directory one level up.
    /// </summary>
    private readonly string iniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimeonRepo.ini");
    private readonly StringWriter screen = new StringWriter();
    private SimeonRepoV script;

    public SimeonRepoVTests()
    {
        Directory.SetCurrentDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        // Deleting the settings file makes every test a first load, so the intro is due again.
        File.Delete(iniPath);
        World.Entities.Clear();
        World.Blips.Clear();
        World.PedPoolSize = 256;
        World.VehiclePoolSize = 256;
        // A new Player drops the money, the wanted level and any vehicle the character sat in
        // during an earlier test.
        Game.Player = new Player();
        Game.Player.Character.Model = new Model(Michael);
        Game.Player.Character.Position = Away;
        Game.CurrentInputMode = InputMode.MouseAndKeyboard;
        Game.PressedControl = null;
        Game.MissionFlag = false;
        Game.IsPlayerSwitchInProgress = false;
        // Output is redirected before the script is built, so anything its constructor prints also
        // lands in screen.
        Console.SetOut(screen);
        script = new SimeonRepoV();
    }

    private static Vehicle Car
    {
        // The last vehicle is taken because a test may create its own vehicles before StartJob,
        // and the job's car is added after them.
        get { return World.GetAllVehicles().Last(); }
    }

    private string Tick()
    {
        // Clearing first makes the return value this one tick's output only.
        screen.GetStringBuilder().Clear();
        script.RaiseTick();
        return screen.ToString();
    }

    // Walks to the dealership, presses Context, walks off; returns what the tick that spawns the car shows.
    private string StartJob()
    {
        // Leaving any car and ticking away from the dealership first means the next tick sees the
        // player arrive, which is when the help text appears.
        Game.Player.Character.CurrentVehicle = null;
        Game.Player.Character.Position = Away;
        Tick();
        Game.Player.Character.Position = Dealership;
        Tick();
        Game.PressedControl = GTA.Control.Context;
        Tick();
        // Context is released and the player walks off in the same step, so the returned tick is
        // the one that spawns the car.
        Game.PressedControl = null;
        Game.Player.Character.Position = Away;
        return Tick();
    }

    private string Deliver(Vehicle car)
    {
        Game.Player.Character.CurrentVehicle = car;
        car.Position = DropOff;
        car.Speed = 0;
        return Tick();
    }

    [Fact]
    public void FirstLoadWritesTheSettingsFile()
    {
        // No Tick has run yet, so the file comes from the script's constructor alone. The pattern
        // allows leading non-word characters and spaces around the equals sign.
        Assert.Matches(@"^\W*\[Saving\]\s+showIntroMessage\s*=\s*True\s*$", File.ReadAllText(iniPath));
    }

    [Fact]
    public void TheIntroIsShownOnceAcrossLoads()
    {
        var intro = Tick();
        Assert.Contains("Notification: (New Contact, Simeon)", intro);
        Assert.Contains("Michael, I know we have a bad past, but I need employees.", intro);
        Assert.Contains("Help: You can find Simeon's dealership", intro);
        // The flag is saved as False right after the intro, so the fresh script built below reads
        // it and shows no notification.
        Assert.Matches(@"showIntroMessage\s*=\s*False", File.ReadAllText(iniPath));

        script = new SimeonRepoV();
        Assert.DoesNotContain("Notification", Tick());
    }

    [Theory]
    [InlineData(Michael, BlipColor.Blue, "Michael, I know we have a bad past", true)]
    [InlineData(Franklin, BlipColor.Green, "Franklin, Franklin, Franklin. Long time no see.", false)]
    [InlineData(Trevor, (BlipColor)17, "Trevor, stop by the dealership.", true)]
    public void SimeonsBlipAndGreetingFollowTheCharacter(int model, BlipColor color, string greeting, bool newContact)
    {
        // The first tick shows the greeting and the second is needed before a single Simeon blip
        // is checked. Franklin is expected to get no New Contact notification.
        Game.Player.Character.Model = new Model(model);
        var intro = Tick();
        Tick();
        Assert.Contains(greeting, intro);
        Assert.Equal(newContact, intro.Contains("New Contact"));
        var blip = World.Blips.Single();
        Assert.Equal("Simeon", blip.Name);
        Assert.Equal(BlipSprite.Solomon, blip.Sprite);
        Assert.Equal(color, blip.Color);
        Assert.Equal(Dealership, blip.Position);
    }

    [Fact]
    public void ContextAtTheDealershipStartsTheJob()
    {
        Tick();
        Game.Player.Character.Position = Dealership;
        Assert.Contains("Help: Press ~INPUT_CONTEXT~ to start mission.", Tick());
        // The help shows once per arrival, not on every tick spent at the dealership.
        Assert.DoesNotContain("Help", Tick());
        Game.Player.Character.Position = Away;
        // Context pressed away from the dealership only clears the help; no car appears, even a
        // tick later.
        Game.PressedControl = GTA.Control.Context;
        Assert.Contains("Help cleared", Tick());
        Tick();
        Assert.Empty(World.GetAllVehicles());

        // Back at the dealership with Context still held, only the help shows, and the car comes
        // on the tick after the release.
        Game.Player.Character.Position = Dealership;
        Assert.Contains("Help: Press ~INPUT_CONTEXT~ to start mission.", Tick());
        Game.PressedControl = null;
        Tick();
        Assert.Single(World.GetAllVehicles());
    }

    [Fact]
    public void TheJobSendsThePlayerForACarAndBackToTheDealership()
    {
        // Two locked cars that need hotwiring stand 40 and 60 units from Away. Only near, the
        // closer one, is expected to come out unlocked and no longer needing hotwiring.
        var near = World.CreateVehicle(VehicleHash.Adder, new Vector3(140, -1000, 27));
        var far = World.CreateVehicle(VehicleHash.Adder, new Vector3(160, -1000, 27));
        near.LockStatus = far.LockStatus = (VehicleLockStatus)2;
        near.NeedsToBeHotwired = far.NeedsToBeHotwired = true;

        var spawn = StartJob();
        var car = Car;
        Assert.Equal(VehicleLockStatus.Unlocked, near.LockStatus);
        Assert.False(near.NeedsToBeHotwired);
        Assert.Equal((VehicleLockStatus)2, far.LockStatus);
        Assert.Same(car, World.Entities.OfType<Ped>().Single().CurrentVehicle);
        Assert.Equal(10, car.Speed);
        Assert.Equal(BlipColor.Blue, car.CurrentBlip.Color);
        Assert.Equal("Vehicle", car.CurrentBlip.Name);
        Assert.True(car.CurrentBlip.ShowRoute);
        Assert.DoesNotContain(World.Blips, b => b.Name == "Simeon");
        Assert.Contains("Notification: (Simeon) Michael, my boy. Get me the vehicle.", spawn);
        // The model name is matched loosely because the test does not fix which model the script
        // spawns.
        Assert.Matches(@"Subtitle: Get in the ~b~[A-Z][a-z0-9]+~w~\.", spawn);

        Game.Player.Character.CurrentVehicle = car;
        var inCar = Tick();
        Assert.Matches(@"Subtitle: Bring the ~b~[A-Z][a-z0-9]+~w~ back to Simeon's ~y~dealership~w~\.", inCar);
        Assert.Contains("Now I need you to bring the vehicle back to me!", inCar);
        var dealership = World.Blips.Single();
        Assert.Equal(BlipColor.Yellow, dealership.Color);
        Assert.True(dealership.ShowRoute);
        Assert.Equal(DropOff, dealership.Position);

        // Getting out brings back the Get in step: the dealership blip is removed and the car's
        // blip is kept.
        Game.Player.Character.CurrentVehicle = null;
        Assert.Contains("Subtitle: Get in the", Tick());
        Assert.False(dealership.Exists());
        Assert.True(car.CurrentBlip.Exists());
    }

    [Fact]
    public void AStoppedCarAtTheDealershipPaysItsPriceLessDamage()
    {
        Game.Player.Money = 1000;
        StartJob();
        var car = Car;
        // Health 900 is 100 below the starting 1000; at 3 per point lost, the expected damage cost
        // is 300.
        car.Health = 900;
        Game.Player.Character.CurrentVehicle = car;
        car.Position = DropOff;
        // The car is still at the cruising speed of 10, so reaching the drop-off without stopping
        // earns nothing yet.
        Tick();
        Assert.Equal(1000, Game.Player.Money);

        car.Speed = 0;
        var delivery = Tick();
        // The format string c0 renders 300 as currency in the current culture with no decimals.
        Assert.Contains("Notification: Damage cost: ~r~" + 300.ToString("c0"), delivery);
        Assert.Contains("Big message: Mission Passed", delivery);
        // Worked example: a Minivan, at index 0, pays 5000, so the money becomes 1000 + 5000 - 300
        // = 5700.
        int price = 5000 * (Array.IndexOf(PriceOrder, (VehicleHash)(uint)car.Model.Hash) + 1);
        Assert.Equal(1000 + price - 300, Game.Player.Money);
    }

    [Fact]
    public void ADestroyedCarFailsAndACharacterSwitchAbortsWithoutPay()
    {
        StartJob();
        Car.Health = 0;
        Assert.Contains("Notification: ~r~Mission Failed.", Tick());

        StartJob();
        // A character switch aborts the job. Delivering the same car afterwards must leave the new
        // Player's money at 0.
        Game.IsPlayerSwitchInProgress = true;
        Assert.Contains("Notification: ~r~Mission Aborted.", Tick());
        Game.IsPlayerSwitchInProgress = false;
        Deliver(Car);
        Assert.Equal(0, Game.Player.Money);
    }

    [Fact]
    public void CleanUpReleasesTheCarAndBringsSimeonBack()
    {
        StartJob();
        var car = Car;
        var driver = World.Entities.OfType<Ped>().Single();
        Deliver(car);
        Tick();
        Tick();
        // Two ticks after delivery, the car is expected to be locked with status 10, made
        // undriveable and gone from World.Entities, and its driver gone too.
        Assert.Equal((VehicleLockStatus)10, car.LockStatus);
        Assert.False(car.IsDriveable);
        Assert.False(car.Exists());
        Assert.False(driver.Exists());
        Assert.Equal("Simeon", World.Blips.Single().Name);

        StartJob();
        // A second job spawns a fresh car and does not reuse the first one.
        Assert.NotSame(car, Car);
    }

    [Fact]
    public void QuittingTheScriptEndsTheJob()
    {
        StartJob();
        var car = Car;
        // Abort raises the script's Aborted event, and the job car is expected gone by the
        // following tick.
        script.Abort();
        Tick();
        Assert.False(car.Exists());
    }

    [Fact]
    public void TheStartButtonFollowsTheInputMode()
    {
        Tick();
        Game.Player.Character.Position = Dealership;
        Tick();
        // In gamepad mode Context no longer starts the job, although the help is still shown.
        // ScriptPadRight does start it, and the car spawns after the release.
        Game.CurrentInputMode = InputMode.GamePad;
        Game.PressedControl = GTA.Control.Context;
        Tick();
        Assert.Contains("Help: Press ~INPUT_CONTEXT~ to start mission.", Tick());
        Assert.Empty(World.GetAllVehicles());

        Game.PressedControl = GTA.Control.ScriptPadRight;
        Tick();
        Game.PressedControl = null;
        Tick();
        Assert.Single(World.GetAllVehicles());
    }

    [Fact]
    public void AWantedPlayerMustLoseTheCopsBeforeDelivering()
    {
        StartJob();
        // A wanted level of 2 at the drop-off holds back the yellow blip and the pay, and the
        // subtitle asks the player to lose the cops instead.
        Game.Player.WantedLevel = 2;
        Assert.Contains("Subtitle: Lose the cops.", Deliver(Car));
        Assert.DoesNotContain(World.Blips, b => b.Color == BlipColor.Yellow);
        Assert.Equal(0, Game.Player.Money);

        // Once the wanted level is 0, the same stopped car at the drop-off passes on the next
        // tick.
        Game.Player.WantedLevel = 0;
        Assert.Contains("Mission Passed", Tick());
    }

    [Fact]
    public void ACarOfAModelNotInTheListPaysTheFlatPrice()
    {
        StartJob();
        // Model 12345 is not in VehicleHash, so its DisplayName is empty, and the subtitle shows
        // nothing between ~b~ and ~w~.
        var other = World.CreateVehicle(new Model(12345), Away);
        other.AddBlip();
        other.Health = 990;
        // Reflection writes other into the script's private instance field named v.
        typeof(SimeonRepoV).GetField("v", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, other);
        Game.Player.Character.CurrentVehicle = other;
        Assert.Contains("Subtitle: Bring the ~b~~w~ back", Tick());

        Deliver(other);
        // A model with no place in PriceOrder is expected to pay a flat 12000, less a damage cost
        // of 10 lost health points × 3 = 30.
        Assert.Equal(12000 - 30, Game.Player.Money);
    }

    [Theory]
    [InlineData(256, 0)]
    [InlineData(0, 256)]
    public void AFailedSpawnIsReportedAndEndsTheJob(int vehiclePool, int pedPool)
    {
        // One pool is set to 0, so either CreateVehicle or CreatePedOnSeat returns null during
        // StartJob.
        World.VehiclePoolSize = vehiclePool;
        World.PedPoolSize = pedPool;
        // Console.WriteLine may end lines with \r\n, so the output is split on \n and each line's
        // \r is trimmed.
        var lines = StartJob().Split('\n').Select(line => line.TrimEnd('\r')).ToList();
        // The prefix "Notification: An error has occured. " is 36 characters long, so a longer
        // line carries some detail after it. A second, bare error line is also expected.
        Assert.Contains(lines, line => line.StartsWith("Notification: An error has occured. ") && line.Length > 36);
        Assert.Contains("Notification: An error has occured.", lines);
        // Two ticks later the job is expected to have ended, with Simeon's blip as the only one
        // left.
        Tick();
        Tick();
        Assert.Equal("Simeon", World.Blips.Single().Name);
    }
}
