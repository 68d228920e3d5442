/*
 * Pairs an EventProcedureTemplate, fixed at construction, with a handler string that can be
 * assigned later; the one-argument constructor leaves the handler null.
 */
using System;
using Configurator.Configuration.Design;

namespace Configurator.Configuration.Components.DesignEditor
{
    [Serializable]
    public class ScriptEventHandler
    {
        public ScriptEventHandler(EventProcedureTemplate eventType)
            : this(eventType, null)
        {
        }

        public ScriptEventHandler(EventProcedureTemplate eventType, string eventHandler)
        {
            EventType = eventType;
            EventHandler = eventHandler;
        }

        public EventProcedureTemplate EventType { get; private set; }
        public string EventHandler { get; set; }
    }
}
