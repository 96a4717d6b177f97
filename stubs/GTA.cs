// A plain stand-in for Grand Theft Auto V and its ScriptHookVDotNet script host (namespaces GTA,
// GTA.Native, GTA.Math): only the members that SimeonRepoV.cs calls, and the few that the host's part
// needs to drive a script. The world is plain objects: the player, the vehicles and peds created, and
// the blips. What the game shows the player (notifications, subtitles, help text) is written to the
// console, one line each; a marker draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GTA.Math;

namespace GTA.Math
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 WorldEast
        {
            get { return new Vector3(1, 0, 0); }
        }

        public static float Distance(Vector3 position1, Vector3 position2)
        {
            float x = position1.X - position2.X, y = position1.Y - position2.Y, z = position1.Z - position2.Z;
            return (float)System.Math.Sqrt(x * x + y * y + z * z);
        }

        public float DistanceTo(Vector3 position)
        {
            return Distance(this, position);
        }
    }
}

namespace GTA.Native
{
    public enum Hash
    {
        _SET_NOTIFICATION_TEXT_ENTRY,
        _ADD_NOTIFICATION_TEXT_ENTRY,
        _SET_NOTIFICATION_MESSAGE,
        _DRAW_NOTIFICATION,
        _SET_TEXT_COMPONENT_FORMAT,
        _ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME,
        _DISPLAY_HELP_TEXT_FROM_STRING_LABEL,
        CLEAR_ALL_HELP_MESSAGES,
        SET_BLIP_COLOUR,
        IS_PLAYER_SWITCH_IN_PROGRESS
    }

    public static class Function
    {
        private static string text = "";
        private static string sender = "";

        public static void Call(Hash hash, params object[] arguments)
        {
            Run(hash, arguments);
        }

        public static T Call<T>(Hash hash, params object[] arguments)
        {
            return (T)Convert.ChangeType(Run(hash, arguments), typeof(T));
        }

        /// <summary>
        /// Only the natives listed here have an effect: any other hash does nothing and returns 0,
        /// where the game would run that native. Call&lt;T&gt; converts whatever Run returns, so a
        /// real bool comes back only for IS_PLAYER_SWITCH_IN_PROGRESS.
        /// </summary>
        private static object Run(Hash hash, object[] arguments)
        {
            switch (hash)
            {
                case Hash._SET_NOTIFICATION_TEXT_ENTRY:
                case Hash._SET_TEXT_COMPONENT_FORMAT:
                    text = "";
                    sender = "";
                    break;
                case Hash._ADD_NOTIFICATION_TEXT_ENTRY:
                case Hash._ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME:
                    text += arguments[0];
                    break;
                case Hash._SET_NOTIFICATION_MESSAGE: // picture, icon, flash, icon type, sender, subject
                    sender = ("(" + arguments[4] + ", " + arguments[5]).TrimEnd(' ', ',') + ") ";
                    break;
                case Hash._DRAW_NOTIFICATION:
                    Console.WriteLine("Notification: " + sender + text);
                    break;
                case Hash._DISPLAY_HELP_TEXT_FROM_STRING_LABEL:
                    Console.WriteLine("Help: " + text);
                    break;
                case Hash.CLEAR_ALL_HELP_MESSAGES:
                    Console.WriteLine("Help cleared");
                    break;
                case Hash.SET_BLIP_COLOUR:
                    ((Blip)arguments[0]).Color = (BlipColor)arguments[1];
                    break;
                case Hash.IS_PLAYER_SWITCH_IN_PROGRESS:
                    return Game.IsPlayerSwitchInProgress;
            }
            return 0;
        }
    }
}

namespace GTA
{
    public enum VehicleHash : uint
    {
        Minivan = 3984502180u, Washington = 1777363799u, Vigero = 3469130167u, Blista = 3950024287u,
        Peyote = 1830407356u, Akuma = 1672195559u, Baller = 3486135912u, RapidGT2 = 1737773231u,
        Intruder = 886934177u, Bullet = 2598821281u, Banshee = 3253274834u, F620 = 3703357000u,
        Comet2 = 3249425686u, Coquette = 108773431u, Infernus = 418536135u, SabreGT = 2609945748u,
        Adder = 3078201489u, ZType = 758895617u
    }

    public enum PedHash : uint
    {
        Vagos01GFY = 1520708641u, BallaEast01GMY = 4096714883u, BallaOrig01GMY = 588969535u, BallaSout01GMY = 599294057u
    }

    public enum BlipColor { Green = 2, Blue = 3, Yellow = 5 }

    public enum BlipSprite { Standard = 1, Solomon = 88 }

    public enum MarkerType { VerticalCylinder = 1 }

    public enum InputMode { MouseAndKeyboard, GamePad }

    public enum Control { Context = 51, ScriptPadRight = 190 }

    public enum Relationship { Pedestrians = 255 }

    public enum DrivingStyle { Normal = 786603 }

    public enum VehicleSeat { Driver = -1 }

    public enum VehicleLockStatus { Unlocked = 1 }

    public class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyUp;
        public event KeyEventHandler KeyDown;
        public event EventHandler Aborted;

        // The stand-in has no frames to wait for.
        public static void Wait(int ms)
        {
        }

        // The host's part.
        public void RaiseTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        public void RaiseKeyUp(KeyEventArgs e)
        {
            KeyUp?.Invoke(this, e);
        }

        public void Abort()
        {
            Aborted?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class Game
    {
        public static bool IsLoading;
        public static Player Player = new Player();
        public static InputMode CurrentInputMode = InputMode.MouseAndKeyboard;
        public static bool MissionFlag;
        // Set by the host's part: the one control held down, and whether a character switch is under way.
        public static Control? PressedControl;
        public static bool IsPlayerSwitchInProgress;

        /// <summary>
        /// The index argument is ignored, though the game reads it as the control group. Since
        /// PressedControl holds a single value, only one control can count as held at a time.
        /// </summary>
        public static bool IsControlPressed(int index, Control control)
        {
            return PressedControl == control;
        }
    }

    public class Player
    {
        public Ped Character = new Ped(new Model(0), Vector3.Zero);
        public bool IsDead;
        public int WantedLevel;
        public int Money;
    }

    public struct Model
    {
        public Model(int hash)
        {
            Hash = hash;
        }

        public int Hash { get; }

        public static implicit operator Model(VehicleHash hash)
        {
            return new Model((int)hash);
        }

        public static implicit operator Model(PedHash hash)
        {
            return new Model((int)hash);
        }
    }

    public abstract class Entity
    {
        protected Entity(Model model, Vector3 position)
        {
            Model = model;
            Position = position;
        }

        public Model Model { get; set; }
        public virtual Vector3 Position { get; set; }

        public bool Exists()
        {
            return World.Entities.Contains(this);
        }

        public void Delete()
        {
            World.Entities.Remove(this);
        }

        // The game may remove it from then on; the stand-in does so at once.
        public void MarkAsNoLongerNeeded()
        {
            World.Entities.Remove(this);
        }
    }

    public class Ped : Entity
    {
        private Vector3 position;

        public Ped(Model model, Vector3 position) : base(model, position)
        {
        }

        public Vehicle CurrentVehicle { get; set; }
        public int RelationshipGroup { get; set; }
        public Tasks Task { get; } = new Tasks();

        // A ped in a vehicle is where the vehicle is.
        public override Vector3 Position
        {
            get { return CurrentVehicle != null ? CurrentVehicle.Position : position; }
            set { position = value; }
        }
    }

    public class Tasks
    {
        /// <summary>
        /// Only the speed is set, and at once, and drivingstyle is ignored. In the game the ped is
        /// given a driving task and the vehicle goes on moving under it.
        /// </summary>
        public void CruiseWithVehicle(Vehicle vehicle, float speed, int drivingstyle)
        {
            vehicle.Speed = speed;
        }
    }

    public class Vehicle : Entity
    {
        public Vehicle(Model model, Vector3 position) : base(model, position)
        {
        }

        public int Health { get; set; } = 1000;
        public int MaxHealth { get; set; } = 1000;
        public float Speed { get; set; }
        public bool IsInWater { get; set; }
        public bool IsDriveable { get; set; } = true;
        public VehicleLockStatus LockStatus { get; set; }
        public bool NeedsToBeHotwired { get; set; }
        public Blip CurrentBlip { get; private set; }

        // The model's name as the game shows it; empty for a model the stand-in has no name for.
        public string DisplayName
        {
            get { return (Enum.GetName(typeof(VehicleHash), (uint)Model.Hash) ?? "").ToUpper(); }
        }

        /// <summary>
        /// The seat argument is ignored: the ped is only linked to the vehicle through
        /// CurrentVehicle, whereas the game seats it in the given seat.
        /// </summary>
        public Ped CreatePedOnSeat(VehicleSeat seat, Model model)
        {
            if (World.Entities.OfType<Ped>().Count() >= World.PedPoolSize)
                return null; // the game makes no ped when its pool is full
            var ped = new Ped(model, Position) { CurrentVehicle = this };
            World.Entities.Add(ped);
            return ped;
        }

        public Blip AddBlip()
        {
            CurrentBlip = World.CreateBlip(Position);
            return CurrentBlip;
        }
    }

    public class Blip
    {
        public Blip(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }
        public BlipColor Color { get; set; }
        public BlipSprite Sprite { get; set; }
        public string Name { get; set; }
        public bool ShowRoute { get; set; }

        public bool Exists()
        {
            return World.Blips.Contains(this);
        }

        public void Remove()
        {
            World.Blips.Remove(this);
        }
    }

    public static class World
    {
        public static readonly List<Entity> Entities = new List<Entity>();
        public static readonly List<Blip> Blips = new List<Blip>();
        public static int PedPoolSize = 256;
        public static int VehiclePoolSize = 256;

        public static Blip CreateBlip(Vector3 position)
        {
            var blip = new Blip(position);
            Blips.Add(blip);
            return blip;
        }

        /// <summary>
        /// Any hash gives a vehicle here, with no check that the model is valid or loaded, which
        /// the game needs before it creates one.
        /// </summary>
        public static Vehicle CreateVehicle(Model model, Vector3 position)
        {
            if (Entities.OfType<Vehicle>().Count() >= VehiclePoolSize)
                return null; // the game makes no vehicle when its pool is full
            var vehicle = new Vehicle(model, position);
            Entities.Add(vehicle);
            return vehicle;
        }

        public static Vehicle[] GetAllVehicles()
        {
            return Entities.OfType<Vehicle>().ToArray();
        }

        // The stand-in has no terrain: the ground is where the position is.
        public static float GetGroundHeight(Vector3 position)
        {
            return position.Z;
        }

        public static void DrawMarker(MarkerType type, Vector3 pos, Vector3 dir, Vector3 rot, Vector3 scale, Color color)
        {
        }
    }

    public static class UI
    {
        public static void Notify(string message)
        {
            Console.WriteLine("Notification: " + message);
        }

        /// <summary>
        /// duration is ignored; the game shows the subtitle for that many milliseconds.
        /// </summary>
        public static void ShowSubtitle(string message, int duration)
        {
            Console.WriteLine("Subtitle: " + message);
        }
    }
}
