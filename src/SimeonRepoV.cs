using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using GTA;
using GTA.Native;
using GTA.Math;
using System.Drawing;
using System.Windows.Forms;
using MadMilkman.Ini;
using NativeUI;

/// <summary>
/// Registers the repossession job: a marker and blip at the dealership, one randomly chosen car and
/// driver per job, and a payout when the car is brought back. All state lives in fields and is
/// driven from the Tick handler.
/// </summary>
public class SimeonRepoV : Script
{
    private Blip simeonBlip;
    private Blip dealershipBlip;
    private Vector3 missionStartPos = new Vector3(-15.97843f, -1093.934f, 26.67205f);
    private Vector3 endMissionPos = new Vector3(-28.2178f, -1082.585f, 26.60989f);
    private const float DIST_TO_START_MISSION = 5;
    private const float DIST_TO_END_MISSION = 5;
    private const int TIME_TO_END_MISSION = 3000;
    private const int PED_DRIVE_SPEED = 10;
    private const int SHOW_SUB_TIME = 20000;

    private string charName;
    private Vehicle v;
    private Ped p;

    private VehicleHash[] vehicleModels;
    private Vector3[] spawnPoints;
    private Dictionary<VehicleHash, int> vehiclePrices;
    private PedHash[] pedModels;
    private Random random = new Random();

    private IniFile file;
    private const string FILE_NAME = @"scripts\SimeonRepo.ini";

    private bool showIntroMessage = true;
    private bool createdSimeonBlip = false;
    private bool createdDealershipBlip = false;

    private int vehIncPrice = 5000;
    private int vehPrice = 5000;

    private bool removedHelpText = false;
    private bool pressedKey = false;

    private bool inMission = false;
    private bool spawnedObjects = false;
    private bool showedFirstMessage = false;
    private bool showedSecondMessage = false;
    private bool showedStartMessage = false;
    private bool bringVehicleSub = false;
    private bool loseCopsSub = false;
    private bool getVehicleSub = false;
    private bool setGamepad = false;
    private bool cleanedUp = true; //Whether or not we've run the most recent instance of cleanup for the last mission. Defaults to true so that it doesnt run at the start script
    private bool createdVehicleBlip = false;

    public SimeonRepoV()
    {
        Tick += TestMissionGTAV_Tick;
        this.KeyUp += TestMissionGTAV_KeyUp;
        this.KeyDown += TestMissionGTAV_KeyDown;
        Aborted += SimeonRepoV_QuitActivated;
        vehicleModels = new VehicleHash[] {VehicleHash.Minivan, VehicleHash.Washington, VehicleHash.Vigero, VehicleHash.Blista, VehicleHash.Peyote, VehicleHash.Akuma,
                                                VehicleHash.Baller, VehicleHash.RapidGT2, VehicleHash.Intruder, VehicleHash.Bullet, VehicleHash.Banshee, VehicleHash.F620,
                                                VehicleHash.Comet2, VehicleHash.Coquette, VehicleHash.Infernus, VehicleHash.SabreGT, VehicleHash.Adder, VehicleHash.ZType};
        vehiclePrices = new Dictionary<VehicleHash, int>();
        // Must run after vehicleModels is filled, because the prices are built from that array.
        SetupVehiclePrices();
        spawnPoints = new Vector3[] {new Vector3(729.2889f, -2867.45f, 6.070637f), new Vector3(-1221.445f, -2151.934f, 13.91673f),
                                        new Vector3(-1717.711f, -654.8037f, 10.53902f), new Vector3(-1994.941f, 473.8968f, 103.6994f),
                                        new Vector3(1981.017f, 2558.461f, 54.67754f), new Vector3(320.2203f, 41.97155f, 89.18116f),
                                        new Vector3(-861.4398f, -805.714f, 19.2685f) };
        pedModels = new PedHash[] {(PedHash)664399832u, (PedHash)2928082356u, (PedHash)2185745201u, (PedHash)1001210244u, (PedHash)1750583735u, PedHash.Vagos01GFY,
                                            PedHash.BallaEast01GMY, PedHash.BallaOrig01GMY, PedHash.BallaSout01GMY};

        // A default file with showIntroMessage set to True is written first, so that Load and the
        // key lookup below always find the Saving section.
        if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\SimeonRepo.ini")) //Check if file does not exist
        {
            file = new IniFile();
            file.Sections.Add("Saving");
            file.Sections["Saving"].Keys.Add("showIntroMessage");
            file.Sections["Saving"].Keys["showIntroMessage"].Value = showIntroMessage.ToString();
            file.Save(FILE_NAME);
        }

        file = new IniFile();
        file.Load(FILE_NAME);

        // Boolean.Parse throws on anything other than True or False, ignoring case. A hand-edited
        // value outside that stops the constructor.
        showIntroMessage = Boolean.Parse(file.Sections["Saving"].Keys["showIntroMessage"].Value);


        file.Save(FILE_NAME);
    }

    private void SetupVehiclePrices() //Setup the prices for each vehicle
    {
        // Prices follow the order of vehicleModels: the first model costs 5000 and each next one
        // costs 5000 more. With 18 models the Minivan is worth 5000 and the ZType 90000.
        // Reordering the array changes every price, and a duplicate model would make Add throw.
        foreach (var v in vehicleModels)
        {
            vehiclePrices.Add(v, vehPrice);
            vehPrice += vehIncPrice;
        }
    }

    private void TestMissionGTAV_Tick(object sender, EventArgs e)
    {
        // Skipping ticks during loading keeps the player model and position reads below from
        // running on a half-loaded world.
        if (Game.IsLoading)
            return;

        // Any other model leaves charName unchanged, so it stays null until one of these three
        // characters is played. The message texts and the blip colour depend on it.
        switch (Game.Player.Character.Model.Hash) //Checks characters and sets appropriate name (Used for display text)
        {
            case -1692214353: //Franklin (M)
                charName = "Franklin";
                break;
            case -1686040670: //Trevor (M)
                charName = "Trevor";
                break;
            case 225514697: //MC (M)
                charName = "Michael";
                break;
        }

        if (simeonBlip != null && simeonBlip.Exists()) //Sets the color of the simeon blip to be that of the players character
        {
            switch (charName)
            {
                case "Michael":
                    simeonBlip.Color = BlipColor.Blue;
                    break;
                case "Trevor":
                    Function.Call(Hash.SET_BLIP_COLOUR, simeonBlip, 17);
                    break;
                case "Franklin":
                    simeonBlip.Color = BlipColor.Green;
                    break;
            }
        }

        // ShowSimeonStartMessage blocks this tick for several seconds through Script.Wait. It then
        // writes False to the ini, so the intro is shown once across game sessions.
        if (!showedStartMessage && showIntroMessage) //Shows the first message from Simeon when u first run the mission  
        {
            ShowSimeonStartMessage();
            showedStartMessage = true;
        }

        CreateSimeonBlip();

        // Markers last one frame, so this has to be drawn on every tick.
        if (!inMission)
            DrawMarker(missionStartPos); //Only draw the marker if we are not starting the mission

        // While inMission is true this test always fails, so a running mission is handled only in
        // the else branch below, whether or not the player stands at the dealership.
        if ((Vector3.Distance(Game.Player.Character.Position, missionStartPos) < DIST_TO_START_MISSION) && !inMission)
        {
            // removedHelpText starts false, so the first tick outside the radius clears help and
            // sets it true. Inside the radius the help text is then shown only once per entry
            // instead of every tick.
            if (removedHelpText) //Show the help text if we're in the radius of simeons and have not yet removed it (Dont remove it until we press enter)
            {
                FloatingHelpText("Press ~INPUT_CONTEXT~ to start mission.");
                removedHelpText = false;
            }

            if (Game.CurrentInputMode == InputMode.GamePad) //Check which input we are using (KB+M or Controller) so we can react accordingly
            {
                // When the input device changes, removedHelpText is forced to true so the help
                // text is shown again with the right button glyph.
                if (!setGamepad) //Set the gamepad bool to true when we print the help text and it has not yet been done (So we dont remove the help text when pressing the wrong button) 
                {
                    removedHelpText = true;
                    setGamepad = true;
                }
            }
            else
            {
                if (setGamepad)
                {
                    removedHelpText = true;
                    setGamepad = false;
                }
            }

            // && binds tighter than ||, so !pressedKey applies only to the gamepad test. The
            // keyboard test starts the mission whenever Context is held.
            if ((Game.IsControlPressed(2, GTA.Control.Context) && Game.CurrentInputMode == InputMode.MouseAndKeyboard) || //If either the right button for m+kb or controller is pressed
                        (Game.IsControlPressed(2, GTA.Control.ScriptPadRight) && Game.CurrentInputMode == InputMode.GamePad) && !pressedKey) //is pressed and the key has not already been pressed start the mission
            {
                inMission = true;
                pressedKey = true;
            }
            else
            {
                pressedKey = false;
            }
        }
        else //If we arent in the mission or we've already removed helptext or we dont need to cleanup again
        {
            if (!removedHelpText)
            {
                RemoveHelpText(); //Remove the helptext when we move out of Simeons radius
                removedHelpText = true;
            }

            if (inMission) //If we are in a mission run the mission code
            {
                Mission();
                // cleanedUp is cleared on every mission tick, so the first tick after inMission
                // turns false runs CleanUp once.
                cleanedUp = false; //Set this bool to indicate that we have not run a cleanup since the most recent mission
            }
            else
            {
                if (!cleanedUp) //If we've finished a mission and we havent already cleaned stuff up, clean it up
                {
                    // CleanUp runs a tick after EndMission, not inside it, so failure and success
                    // both take the same reset path.
                    CleanUp();
                    cleanedUp = true; //Same as above
                }
            }
        }
    }

    private void SimeonRepoV_QuitActivated(object sender, EventArgs e) //If the script is ever quit
    {
        if (inMission)
        {
            EndMission(false);
        }
    }

    private void TestMissionGTAV_KeyUp(object sender, KeyEventArgs e)
    {

    }

    private void TestMissionGTAV_KeyDown(object sender, KeyEventArgs e)
    {

    }

    private void CreateSimeonBlip() //Create simeons blip
    {
        if (!createdSimeonBlip)
        {
            simeonBlip = World.CreateBlip(missionStartPos);
            simeonBlip.Sprite = BlipSprite.Solomon;
            simeonBlip.Name = "Simeon";
            createdSimeonBlip = true;
        }
    }

    private void Mission()
    {
        if (!inMission)
            return;

        var desiredRelationshipGroup = Relationship.Pedestrians; //What the relationship will be between the ped and the player
        var drivingStyle = DrivingStyle.Normal; //The driving style of the ped

        var player = Game.Player; //The player
        var playerPed = player.Character; //The player character

        if (!spawnedObjects) //If we havent already spawned the vehicle and ped
        {
            try
            {
                // Vehicles within 50 units are unlocked and need no hotwiring, because the newly
                // spawned car would otherwise be locked with its driver inside.
                if (World.GetAllVehicles() != null) //Get all vehicles
                {
                    var allVehicles = World.GetAllVehicles(); //Get all the vehicles once cause this is an intensive method
                    foreach (var vehicle in allVehicles)
                    {
                        if (Game.Player.Character.Position.DistanceTo(vehicle.Position) < 50f) //If we are in the vicinity of a vehicle
                        { //Unlock it and allow it to start because the one with the ped would be locked otherwise
                            vehicle.LockStatus = VehicleLockStatus.Unlocked;
                            vehicle.NeedsToBeHotwired = false;
                        }
                    }
                }

                var currSpawnPoint = spawnPoints[random.Next(0, spawnPoints.Length)]; //Get a random spawnpoint
                if (v != null) //Remove the old vehicle if it exists
                {
                    v.Delete();
                }

                v = World.CreateVehicle(vehicleModels[random.Next(0, vehicleModels.Length)], currSpawnPoint); //Select a random model from the avaible models
                AddVehicleBlip(v);
                createdVehicleBlip = true;
                p = v.CreatePedOnSeat(VehicleSeat.Driver, pedModels[random.Next(0, pedModels.Length)]); //Select a random ped from the available ped models and create it
                p.RelationshipGroup = (int)desiredRelationshipGroup;
                p.Task.CruiseWithVehicle(v, PED_DRIVE_SPEED, (int)drivingStyle); //Set the ped to drive along with the vehicle at the the driving speed
                // Simeon's blip is removed while the job runs. CleanUp resets createdSimeonBlip so
                // that CreateSimeonBlip puts it back after the mission.
                simeonBlip.Remove(); //remove simeons blip
            }
            catch (Exception e)
            {
                UI.Notify("An error has occured. " + e.Message);
                simeonBlip.Remove(); //Remove simeons blip as a spawn that works does, so CleanUp doesnt put back a second one
            }
            // This is set even when spawning threw, so the spawn is attempted only once per
            // mission.
            spawnedObjects = true; //Set that we have spawned the vehicle and ped
        }

        // A fail here only sets inMission false. The checks below still run for the rest of this
        // tick.
        if (player.IsDead || v == null || p == null || v.Health <= 0 || (v.IsInWater && !v.IsDriveable)) //If we die, the spawn failed or the vehicle gets destroyed
        {
            UI.Notify("~r~Mission Failed.");
            EndMission(true);
        }

        // Switching character or another mission taking over aborts the job.
        if (Game.MissionFlag || Function.Call<bool>(Hash.IS_PLAYER_SWITCH_IN_PROGRESS)) //If we quit out
        {
            UI.Notify("~r~Mission Aborted.");
            EndMission(true);
        }

        if (v != null && p != null) //If vehicle and ped are not null
        {
            try
            {
                // Each of the three states below clears the other two subtitle flags, so moving
                // back into a state shows its subtitle again.
                if (playerPed.CurrentVehicle == v) //If the player is currently in the target vehicle
                {
                    if (createdVehicleBlip) //Remove the vehicle blip
                    {
                        v.CurrentBlip.Remove();
                        createdVehicleBlip = false;
                    }

                    if (player.WantedLevel == 0) //If not wanted
                    {
                        // The blip must exist before its Position is read on the next lines.
                        // CreateDealershipBlip only creates it once.
                        CreateDealershipBlip();
                        DrawMarker(endMissionPos);
                        float distToEndMission = Vector3.Distance(playerPed.Position, dealershipBlip.Position);
                        // The car has to be fully stopped within 5 units. A car that is still
                        // rolling does not end the mission.
                        if (distToEndMission < DIST_TO_END_MISSION && v.Speed == 0f) //Once the vehicle is within a certain distance from the dealersip, stop the mission
                        {
                            EndMission(false);
                        }
                        else //Otherwise update the subtitle, show the message, and show the blip
                        {
                            loseCopsSub = false;
                            getVehicleSub = false;
                            if (!bringVehicleSub) //Only show this subtitle once and not every tick
                            {
                                UI.ShowSubtitle("Bring the ~b~" + UppercaseFirst(v.DisplayName.ToLower()) + "~w~ back to Simeon's ~y~dealership~w~.", SHOW_SUB_TIME);
                                bringVehicleSub = true;
                            }

                            if (!showedSecondMessage) //Show the second message once
                            {
                                ShowSimeonHasVehicleMessage();
                                showedSecondMessage = true;
                            }

                            dealershipBlip.ShowRoute = true;
                        }
                    }
                    else //The player is wanted, tell them to loose the cops
                    {
                        bringVehicleSub = false;
                        getVehicleSub = false;
                        if (createdDealershipBlip) //Remove the dealership blip
                        {
                            dealershipBlip.Remove();
                            createdDealershipBlip = false;
                        }
                        if (!loseCopsSub) //Only show the subtitle once
                        {
                            UI.ShowSubtitle("Lose the cops.", SHOW_SUB_TIME);
                            loseCopsSub = true;
                        }
                    }
                }
                else //The player is not in the vehicle, tell them to get in it and mark it on the map
                {
                    loseCopsSub = false;
                    bringVehicleSub = false;
                    if (createdDealershipBlip) //Remove the dealership blip
                    {
                        dealershipBlip.Remove();
                        createdDealershipBlip = false;
                    }
                    // The vehicle blip is removed when the player gets in, so it is recreated here
                    // each time the player leaves the car.
                    if (!createdVehicleBlip) //Create a vehicle blip if not already. Create it here in case the player enters/exits the vehicle and we need to create it again
                    {
                        AddVehicleBlip(v);
                        createdVehicleBlip = true;
                    }

                    v.CurrentBlip.ShowRoute = true;

                    if (!showedFirstMessage) //Show the first message once
                    {
                        ShowSimeonCaptureVehicleMessage();
                        showedFirstMessage = true;
                    }

                    if (!getVehicleSub) //Show the subtitle once
                    {
                        UI.ShowSubtitle("Get in the ~b~" + UppercaseFirst(v.DisplayName.ToLower()) + "~w~.", SHOW_SUB_TIME);
                        getVehicleSub = true;
                    }
                }
            }
            catch (Exception e) //If an exception occurs for some reason
            {
                UI.Notify("An error has occured.");
                MessageBox.Show(e.Message);
            }
        }
        else //If the vehicle or ped are null
        {
            UI.Notify("An error has occured.");
        }
    }

    private void DrawMarker(Vector3 pos) //Draw a marker at the point given
    {
        // The marker is dropped to ground height so the cylinder sits on the terrain, whatever Z
        // the stored position has.
        float groundZ = World.GetGroundHeight(pos);
        pos.Z = groundZ;
        World.DrawMarker(MarkerType.VerticalCylinder, pos, Vector3.WorldEast, Vector3.Zero,
                            new Vector3(0.5f, 0.5f, 0.5f), Color.FromArgb(127, 255, 215, 0));
    }

    private void CreateDealershipBlip() //Create the dealership blip
    {
        if (!createdDealershipBlip)
        {
            dealershipBlip = World.CreateBlip(endMissionPos);
            dealershipBlip.Sprite = BlipSprite.Standard;
            dealershipBlip.Color = BlipColor.Yellow;
            dealershipBlip.ShowRoute = true;
            createdDealershipBlip = true;
        }
    }

    private void ShowSimeonCaptureVehicleMessage() //Show the first message
    {
        Function.Call(Hash._SET_NOTIFICATION_TEXT_ENTRY, "STRING");
        Function.Call(Hash._ADD_NOTIFICATION_TEXT_ENTRY, charName + ", my boy. Get me the vehicle. It should be on your GPS.");
        Function.Call<int>(Hash._SET_NOTIFICATION_MESSAGE, "CHAR_SIMEON", "CHAR_SIMEON", false, 1, "Simeon", "");
        Function.Call<int>(Hash._DRAW_NOTIFICATION, false);
    }

    private void ShowSimeonHasVehicleMessage() //Show the second message
    {
        Function.Call(Hash._SET_NOTIFICATION_TEXT_ENTRY, "STRING");
        Function.Call(Hash._ADD_NOTIFICATION_TEXT_ENTRY, "Now I need you to bring the vehicle back to me!");
        Function.Call<int>(Hash._SET_NOTIFICATION_MESSAGE, "CHAR_SIMEON", "CHAR_SIMEON", false, 1, "Simeon", "Good job my boy.");
        Function.Call<int>(Hash._DRAW_NOTIFICATION, false);
    }

    private void ShowSimeonStartMessage() //Show the initial start message
    {
        if (charName != "Franklin") //If its not franklin
        {
            // Franklin gets no new-contact notice; the others get it followed by a 3 second pause
            // that reuses TIME_TO_END_MISSION.
            Function.Call(Hash._SET_NOTIFICATION_TEXT_ENTRY, "STRING"); //Show the new contact message first (No sound effect in the current version)
            Function.Call<int>(Hash._SET_NOTIFICATION_MESSAGE, "CHAR_SIMEON", "CHAR_SIMEON", false, 3, "New Contact", "Simeon");
            Function.Call<int>(Hash._DRAW_NOTIFICATION, false);
            Script.Wait(TIME_TO_END_MISSION); //Wait
        }

        Function.Call(Hash._SET_NOTIFICATION_TEXT_ENTRY, "STRING");
        switch (charName)
        {
            case "Michael":
                Function.Call(Hash._ADD_NOTIFICATION_TEXT_ENTRY, charName + ", I know we have a bad past, but I need employees. Stop by the dealership, I have work.");
                break;
            case "Franklin":
                Function.Call(Hash._ADD_NOTIFICATION_TEXT_ENTRY, charName + ", " + charName + ", " + charName + ". Long time no see. I have some jobs for you.");
                break;
            case "Trevor":
                Function.Call(Hash._ADD_NOTIFICATION_TEXT_ENTRY, charName + ", stop by the dealership. There's work I need done.");
                break;
        } //Show the corresponding message
        Function.Call<int>(Hash._SET_NOTIFICATION_MESSAGE, "CHAR_SIMEON", "CHAR_SIMEON", false, 1, "Simeon", "Hey.");
        Function.Call<int>(Hash._DRAW_NOTIFICATION, false);
        Script.Wait(5000); //wait
        FloatingHelpText("You can find Simeon's dealership with a ~BLIP_SIMEON_FAMILY~ marked on the map.");
        Script.Wait(5000);
        showIntroMessage = false;

        // The file is reloaded before saving so that only this key is changed and other content in
        // the file is kept.
        file = new IniFile();
        file.Load(FILE_NAME);

        file.Sections["Saving"].Keys["showIntroMessage"].Value = showIntroMessage.ToString();

        file.Save(FILE_NAME);
    }

    private void FloatingHelpText(string text) //Show floating help text
    {
        Function.Call(Hash._SET_TEXT_COMPONENT_FORMAT, "STRING");
        Function.Call(Hash._ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
        Function.Call(Hash._DISPLAY_HELP_TEXT_FROM_STRING_LABEL, 0, true, true, -1);
    }

    private void RemoveHelpText() //Remove help text
    {
        Function.Call(Hash.CLEAR_ALL_HELP_MESSAGES);
    }

    private void AddVehicleBlip(Vehicle v) //Add a vehicle blip (For some reason applying blips to vehicles in C# dont work the same as C++.. so applying them after they're created)
    {
        // CurrentBlip refers to the blip just added, so the styling below applies to the new blip.
        v.AddBlip();
        v.CurrentBlip.Sprite = BlipSprite.Standard;
        v.CurrentBlip.Color = BlipColor.Blue;
        v.CurrentBlip.Name = "Vehicle";
        v.CurrentBlip.ShowRoute = true;
    }

    private void EndMission(bool failed = false)
    {
        if (!failed)  //If mission not failed do the appropriate things
        {
            // Each lost health point costs 3. For example, a car with MaxHealth 1000 returned at
            // 700 costs 900, so a 20000 car pays 19100.
            int damageCost = (v.MaxHealth - v.Health) * 3;
            UI.Notify("Damage cost: ~r~" + damageCost.ToString("c0"));
            BigMessageThread.MessageInstance.ShowMissionPassedMessage("Mission Passed", 5000);
            // The model hash is cast through uint to match the VehicleHash keys. Models not in the
            // table pay a flat 12000 before damage.
            if (vehiclePrices.ContainsKey((VehicleHash)(uint)v.Model.Hash)) Game.Player.Money += vehiclePrices[(VehicleHash)(uint)v.Model.Hash] - damageCost;
            else Game.Player.Money += 12000 - damageCost;
        }
        // Only the flag is cleared here. Blips, the car and the driver are released later by
        // CleanUp.
        inMission = false;
    }

    private void CleanUp()
    {
        //Reset the status of the mission
        spawnedObjects = false;
        // Resetting the create flags lets the blips and messages be made again for the next job.
        createdSimeonBlip = false;
        createdDealershipBlip = false;
        showedFirstMessage = false;
        showedSecondMessage = false;

        if (dealershipBlip != null && dealershipBlip.Exists())
        {
            dealershipBlip.Remove();
        }

        if (v != null && v.Exists())
        {
            if (v.CurrentBlip != null && v.CurrentBlip.Exists())
            {
                // The blip is removed before the vehicle is released, so it does not stay on the
                // map after the vehicle goes away.
                var blip = v.CurrentBlip; //Have to mark the blip as we need to remove it before it dissipates otherwise not cleaned up fully cleaned up
                blip.Remove();
            }

            v.LockStatus = (VehicleLockStatus)10; //Set the vehicles locked status back to default?
            v.IsDriveable = false;
            // After this the game may despawn the vehicle at any time, and this script no longer
            // manages it.
            v.MarkAsNoLongerNeeded(); //Mark the vehicle as no longer needed (So the game can remove it when it needs to)
        }

        if (p != null && p.Exists())
        {
            p.MarkAsNoLongerNeeded(); //Mark the ped as no longer needed (So the game can remove it when it needs to)
        }
    }

    private string UppercaseFirst(string s) //Function to return the s with the first character uppercased
    {
        // Check for empty string.  
        if (string.IsNullOrEmpty(s))
        {
            // Null and empty input both return an empty string, so s[0] is only read when there is
            // at least one character.
            return string.Empty;
        }
        // Return char and concat substring.  
        return char.ToUpper(s[0]) + s.Substring(1);
    }
}
