// Stand-in for Rewired, the input device layer: players read the actions and axes that the host
// sends from the keyboard or an attached joystick, and keep the vibration and light set on them.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType
    {
        Keyboard, Mouse, Joystick, Custom
    }

    public class Controller
    {
        internal Controller(ControllerType type, string name)
        {
            this.type = type;
            this.name = name;
        }

        public ControllerType type { get; }
        public string name { get; }
    }

    public class Joystick : Controller
    {
        private readonly ControllerExtensions.DualShock4Extension dualShock4;
        private readonly Dictionary<int, float> vibration = new Dictionary<int, float>();

        internal Joystick(string name) : base(ControllerType.Joystick, name)
        {
            if (name == "Sony DualShock 4")
            {
                dualShock4 = new ControllerExtensions.DualShock4Extension();
            }
        }

        public T GetExtension<T>() where T : ControllerExtensions.Extension
        {
            // Only a joystick named Sony DualShock 4 has an extension here, so any other extension
            // type gives null.
            return dualShock4 as T;
        }

        // The level of the motor that was set last.
        public float GetVibration(int motorIndex)
        {
            return vibration.TryGetValue(motorIndex, out float level) ? level : 0f;
        }

        internal void SetVibration(int motorIndex, float motorLevel)
        {
            vibration[motorIndex] = motorLevel;
        }
    }

    public interface IControllerTemplate
    {
    }

    public static class ReInput
    {
        private static readonly PlayerHelper playerHelper = new PlayerHelper();
        internal static readonly Controller keyboard = new Controller(ControllerType.Keyboard, "Keyboard");
        internal static readonly List<Joystick> joysticks = new List<Joystick>();
        internal static Controller lastActive;
        private static List<(string, Controller)> next = new List<(string, Controller)>();
        private static HashSet<string> down = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static PlayerHelper players
        {
            get { return playerHelper; }
        }

        internal static void Press(string action, Controller from)
        {
            next.Add((action, from ?? keyboard));
        }

        internal static void Hold(string action, float value, Controller from)
        {
            axes[action] = value;
            lastActive = from ?? keyboard;
        }

        internal static Joystick Attach(string name)
        {
            Joystick joystick = new Joystick(name);
            joysticks.Add(joystick);
            return joystick;
        }

        internal static void Advance()
        {
            down = new HashSet<string>();
            foreach ((string action, Controller from) in next)
            {
                down.Add(action);
                lastActive = from;
            }
            next = new List<(string, Controller)>();
        }

        internal static void Clear()
        {
            joysticks.Clear();
            lastActive = null;
            next.Clear();
            down.Clear();
            axes.Clear();
        }

        internal static bool IsDown(string action)
        {
            return down.Contains(action);
        }

        internal static float Axis(string action)
        {
            return axes.TryGetValue(action, out float value) ? value : 0f;
        }

        public sealed class PlayerHelper
        {
            private readonly Dictionary<int, Player> created = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                if (!created.TryGetValue(playerId, out Player player))
                {
                    player = new Player();
                    created[playerId] = player;
                }
                return player;
            }
        }
    }

    public class Player
    {
        private readonly ControllerHelper controllerHelper = new ControllerHelper();

        internal Player()
        {
        }

        public ControllerHelper controllers
        {
            get { return controllerHelper; }
        }

        public bool GetButtonDown(string actionName)
        {
            return ReInput.IsDown(actionName);
        }

        public float GetAxis(string actionName)
        {
            return ReInput.Axis(actionName);
        }

        // Rumbles every attached joystick.
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            foreach (Joystick joystick in ReInput.joysticks)
            {
                joystick.SetVibration(motorIndex, motorLevel);
            }
        }

        public sealed class ControllerHelper
        {
            internal ControllerHelper()
            {
            }

            public IList<Joystick> Joysticks
            {
                get { return ReInput.joysticks.AsReadOnly(); }
            }

            // Null until input comes; then the controller it came from.
            public Controller GetLastActiveController()
            {
                return ReInput.lastActive;
            }
        }
    }
}

namespace Rewired.ControllerExtensions
{
    public abstract class Extension
    {
    }

    public sealed class DualShock4Extension : Extension
    {
        public Color lightColor { get; private set; }

        public void SetLightColor(Color color)
        {
            lightColor = color;
        }
    }
}

namespace Rewired.Data.Mapping
{
    public interface IControllerTemplateAxis
    {
    }
}
