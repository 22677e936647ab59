using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// A message sent through the facade: its name and the body handed to the command.
    /// </summary>
    public interface IMessage
    {
        string Name { get; }
        object Body { get; }
    }

    public class Message : IMessage
    {
        public string Name { get; private set; }
        public object Body { get; private set; }

        public Message(string name, object body)
        {
            Name = name;
            Body = body;
        }
    }

    /// <summary>
    /// A command runs its Execute each time a message of its registered name is sent.
    /// </summary>
    public class ControllerCommand
    {
        public virtual void Execute(IMessage message)
        {
        }
    }

    /// <summary>
    /// Maps message names to command types, and keeps the managers as components of the
    /// GameXyFarmManager object that Global builds, found again by their type name.
    /// </summary>
    public class Facade
    {
        readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
        readonly Dictionary<string, object> managers = new Dictionary<string, object>();
        GameObject gameManager;

        protected Facade()
        {
            InitFramework();
        }

        protected virtual void InitFramework()
        {
        }

        public void RegisterCommand(string name, Type commandType)
        {
            commands[name] = commandType;
        }

        public void RemoveMultiCommand(string name)
        {
            commands.Remove(name);
        }

        public void SendMessageCommand(string name, object body)
        {
            Type type;
            if (!commands.TryGetValue(name, out type)) return;
            ((ControllerCommand)Activator.CreateInstance(type)).Execute(new Message(name, body));
        }

        GameObject AppGameManager
        {
            get
            {
                if (gameManager == null)
                {
                    gameManager = GameObject.Find("GameXyFarmManager");
                }
                return gameManager;
            }
        }

        public T AddManager<T>(string typeName) where T : Component
        {
            object result;
            if (managers.TryGetValue(typeName, out result) && (Component)result != null) return (T)result;
            T c = AppGameManager.AddComponent<T>();
            managers[typeName] = c;
            return c;
        }

        public T GetManager<T>(string typeName) where T : class
        {
            object result;
            if (!managers.TryGetValue(typeName, out result)) return null;
            return result as T;
        }
    }
}
