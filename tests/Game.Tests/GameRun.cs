using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Loader;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One start of the game, as the host starts it, in a load context of its own so that every
    /// test begins with fresh statics. Commands go through the host's session; state is read by
    /// reflection.
    /// </summary>
    public sealed class GameRun
    {
        private static readonly string[] s_ownAssemblies = { "UnityEngine", "Game", "Host" };
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

        private sealed class Context : AssemblyLoadContext
        {
            public Context() : base(isCollectible: true) { }

            protected override Assembly Load(AssemblyName name)
            {
                return Array.IndexOf(s_ownAssemblies, name.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
            }
        }

        private readonly Context m_context = new Context();
        private readonly object m_session;
        public readonly List<string> Log = new List<string>();
        public string Screen { get; private set; }

        /// <summary>
        /// A fresh run deletes the saved progress first; otherwise the game starts on what the
        /// last run left.
        /// </summary>
        public GameRun(bool fresh = true, params string[] prefs)
        {
            Assembly host = null;
            foreach (string name in s_ownAssemblies)
            {
                host = m_context.LoadFromAssemblyName(new AssemblyName(name));
            }
            if (fresh)
            {
                Call("UnityEngine.PlayerPrefs", "DeleteAll");
                foreach (string pref in prefs)
                {
                    string[] kv = pref.Split('=');
                    int n;
                    Call("UnityEngine.PlayerPrefs", int.TryParse(kv[1], out n) ? "SetInt" : "SetString", kv[0], int.TryParse(kv[1], out n) ? (object)n : kv[1]);
                }
            }
            EventInfo logEvent = Type("UnityEngine.Application").GetEvent("logMessageReceived");
            ParameterInfo[] ps = logEvent.EventHandlerType.GetMethod("Invoke").GetParameters();
            ParameterExpression[] args = Array.ConvertAll(ps, p => Expression.Parameter(p.ParameterType));
            Expression body = Expression.Call(Expression.Constant(Log), typeof(List<string>).GetMethod("Add"), args[0]);
            logEvent.AddEventHandler(null, Expression.Lambda(logEvent.EventHandlerType, body, args).Compile());
            m_session = Activator.CreateInstance(host.GetType("Host.HostSession"), new object[] { null });
            Screen = Run("");
        }

        public string Run(string command)
        {
            Screen = (string)m_session.GetType().GetMethod("Run").Invoke(m_session, new object[] { command });
            return Screen;
        }

        /// <summary>
        /// Holds a key (a KeyCode name) down for the seconds given, frames stepped, then lets go.
        /// </summary>
        public string Hold(string key, float seconds)
        {
            object code = Enum.Parse(Type("UnityEngine.KeyCode"), key);
            Call("UnityEngine.Input", "SetKey", code, true);
            Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Call("UnityEngine.Input", "SetKey", code, false);
            return Run("wait 0.1");
        }

        public bool HasQuit { get { return (bool)Get(m_session, "HasQuit"); } }

        /// <summary>
        /// Whether the object at the path is shown (active with all its parents).
        /// </summary>
        public bool Visible(string path)
        {
            return Call("UnityEngine.GameObject", "Find", path) != null;
        }

        public Type Type(string fullName)
        {
            foreach (Assembly assembly in m_context.Assemblies)
            {
                Type type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new ArgumentException("no type " + fullName);
        }

        /// <summary>
        /// A static member, or a member path from it: "Client.GameMain.PlayerRole", "singleton.Gold".
        /// </summary>
        public object Static(string typeName, string memberPath)
        {
            object value = null;
            Type type = Type(typeName);
            foreach (string member in memberPath.Split('.'))
            {
                value = Get(value, member, type);
                type = value == null ? null : value.GetType();
            }
            return value;
        }

        public object Call(string typeName, string method, params object[] args)
        {
            return Type(typeName).GetMethod(method, Any, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(null, args);
        }

        /// <summary>
        /// The component of the type on the shown object at the path.
        /// </summary>
        public object Component(string path, string typeName)
        {
            object go = Call("UnityEngine.GameObject", "Find", path);
            return go.GetType().GetMethod("GetComponent", System.Type.EmptyTypes).MakeGenericMethod(Type(typeName)).Invoke(go, null);
        }

        public object Singleton(string typeName)
        {
            return Static(typeName, "singleton");
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        public object Cell(int x, int u)
        {
            return Activator.CreateInstance(Type("Common.CVector3"), x, -x - u);
        }

        /// <summary>
        /// The screen point of a world point: "X Y" as the host's commands take it.
        /// </summary>
        public string ScreenPoint(object world, float dy = 0f)
        {
            object screen = Invoke(Static("UnityEngine.Camera", "main"), "WorldToScreenPoint", world);
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", (float)Get(screen, "x"), (float)Get(screen, "y") + dy);
        }

        public object CellWorld(int x, int u)
        {
            return Call("Common.Hexagon", "GetHex3DPos", Cell(x, u), Enum.Parse(Type("UnityEngine.Space"), "World"));
        }

        /// <summary>
        /// The board: level by cell (x, u).
        /// </summary>
        public Dictionary<(int, int), int> Board()
        {
            Dictionary<(int, int), int> board = new Dictionary<(int, int), int>();
            foreach (object node in (System.Collections.IEnumerable)Invoke(Singleton("Client.Scene.SceneManager"), "GetAllHexagonNodes"))
            {
                object pos = Get(node, "Pos");
                board[((int)Get(pos, "m_nX"), (int)Get(pos, "m_nU"))] = (int)Get(node, "Level");
            }
            return board;
        }

        public System.Collections.IList Group { get { return (System.Collections.IList)Get(Singleton("Client.Logic.HexagonSet"), "ListHexagon"); } }

        /// <summary>
        /// Each tile's cell relative to the group's first tile, in Group order.
        /// </summary>
        public System.Collections.IList CellOffsets { get { return (System.Collections.IList)Get(Singleton("Client.Logic.HexagonSet"), "CellOffsets"); } }

        /// <summary>
        /// Arranges the waiting group: a new one is drawn until it has as many tiles as levels
        /// given, then its tiles take those levels.
        /// </summary>
        public void SetGroup(params int[] levels)
        {
            while (Group.Count != levels.Length)
            {
                Invoke(Singleton("Client.Logic.HexagonSet"), "Spawn", false);
            }
            for (int i = 0; i < levels.Length; i++)
            {
                Invoke(Group[i], "SetLevel", levels[i]);
            }
        }

        /// <summary>
        /// Drags the waiting group so that its first tile lands on the cell (or would, were it
        /// free); the group rides a tenth of the screen height above the touch.
        /// </summary>
        public string Drop(int x, int u)
        {
            object cell = CellWorld(x, u);
            object offset = Get(Get(Group[0], "TransformCached"), "localPosition");
            float sign = (bool)Get(Singleton("Client.Logic.HexagonSet"), "IsDirectReverse") ? -1f : 1f;
            object target = Activator.CreateInstance(cell.GetType(), (float)Get(cell, "x") - sign * (float)Get(offset, "x"), (float)Get(cell, "y") - sign * (float)Get(offset, "y"), 0f);
            return Run("drag DlgController/Anchor_Bottom/Group_Mask " + ScreenPoint(target, -128f));
        }

        public static object Get(object target, string member, Type type = null)
        {
            type = type ?? target.GetType();
            PropertyInfo property = type.GetProperty(member, Any);
            if (property != null)
            {
                return property.GetValue(target);
            }
            return type.GetField(member, Any).GetValue(target);
        }
    }
}
