// Stand-in for the Dialogue System's sequencer (not a type the game names): plays an entry's
// Sequence, commands separated by ';', each "Name(param, param ...)". A command is the component
// SequencerCommandName (namespace PixelCrushers.DialogueSystem.SequencerCommands, or none) added to
// the dialogue manager's object; the sequence plays until each of its commands has stopped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    internal sealed class Sequencer
    {
        private const string CommandPrefix = "SequencerCommand";
        private const string CommandNamespace = "PixelCrushers.DialogueSystem.SequencerCommands";

        private readonly GameObject m_Host;
        private readonly List<SequencerCommand> m_Running = new List<SequencerCommand>();

        internal Sequencer(GameObject host)
        {
            m_Host = host;
        }

        internal bool IsPlaying
        {
            get { return m_Running.Count > 0; }
        }

        internal void Play(string sequence)
        {
            if (string.IsNullOrEmpty(sequence))
            {
                return;
            }
            foreach (string command in sequence.Split(';'))
            {
                if (command.Trim().Length > 0)
                {
                    PlayCommand(command.Trim());
                }
            }
        }

        /// <summary>Ends every command still running.</summary>
        internal void Stop()
        {
            List<SequencerCommand> running = new List<SequencerCommand>(m_Running);
            m_Running.Clear();
            foreach (SequencerCommand command in running)
            {
                if (command != null)
                {
                    command.Cancel();
                }
            }
        }

        internal void CommandStopped(SequencerCommand command)
        {
            m_Running.Remove(command);
        }

        private void PlayCommand(string text)
        {
            string name = text;
            string[] parameters = new string[0];
            int open = text.IndexOf('(');
            if (open >= 0)
            {
                name = text.Substring(0, open).Trim();
                int close = text.LastIndexOf(')');
                // Text after the last ')' is dropped, so a "@seconds" suffix is ignored and every
                // command starts at once. The Dialogue System instead delays a command given that
                // suffix.
                string inside = close > open ? text.Substring(open + 1, close - open - 1) : text.Substring(open + 1);
                if (inside.Trim().Length > 0)
                {
                    parameters = inside.Split(',');
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        parameters[i] = parameters[i].Trim();
                    }
                }
            }

            Type type = FindCommandType(name);
            if (type == null)
            {
                Debug.LogWarning(string.Format("Dialogue System: Can't find any built-in sequencer command named {0}() or a sequencer command component named {1}{0}()", name, CommandPrefix));
                return;
            }
            SequencerCommand command = (SequencerCommand)m_Host.AddComponent(type);
            command.Initialize(this, parameters);
            m_Running.Add(command);
        }

        private static Type FindCommandType(string name)
        {
            if (name.Length == 0)
            {
                return null;
            }
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(CommandNamespace + "." + CommandPrefix + name, false)
                    ?? assembly.GetType(CommandPrefix + name, false);
                if (type != null && typeof(SequencerCommand).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            return null;
        }
    }
}
