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
        public GameRun(bool fresh = true)
        {
            Assembly host = null;
            foreach (string name in s_ownAssemblies)
            {
                host = m_context.LoadFromAssemblyName(new AssemblyName(name));
            }
            if (fresh)
            {
                Call("UnityEngine.PlayerPrefs", "DeleteAll");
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
