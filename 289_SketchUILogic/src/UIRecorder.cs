using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Sketch.UI.Logic
{
    public class UIRecorder<T>
    {
        public UIRecorder()
        {

        }

        public UIRecorder(IHost host, StateVariables state, List<ValidationErrorDisplayInfo> valid, DocumentPreferences prefs)
        {
            _hooks = new Hookups();
            _hooks.Host = host;
            _hooks.State = state;
            _hooks.Valids = valid;
            _hooks.DocPrefs = prefs;
        }


        /// <summary>
        /// Get the count of recorded items.
        /// </summary>
        /// <returns>Returns a value indicating the count of items.</returns>
        public int GetCallCount()
        {
            return _eventCalls.Count;
        }

        /// <summary>
        /// The window state XML (scroll/page position and size).
        /// </summary>
        public XmlElement WindowState { get { return _windowState; } }

        public XmlElement InitialDocState { get; set; }

        /// <summary>
        /// Write the recorded currently set of event callbacks to an Xml element.
        /// </summary>
        /// <param name="doc">An xmldocument context to create the new Xml node.</param>
        /// <returns>Returns an Xml element containing the complete state of UI events recorded.</returns>
        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement top = doc.CreateElement("record");
            foreach (var item in _eventCalls)
            {
                XmlElement call = item.ToXml(doc);
                // Items that produce no XML are left out, so a save and reload can return fewer
                // calls than were recorded.
                if (call != null)
                {
                    top.AppendChild(call);
                }
            }
            return top;
        }

        /// <summary>
        /// Load a collection of event callbacks from an XmlElement.
        /// </summary>
        /// <param name="elem">The XmlElement of recorded events to load.</param>
        /// <returns>Returns the count of event callbacks loaded.</returns>
        public int FromXml(System.Xml.XmlNode elem)
        {
            // Loading replaces any calls already recorded in memory. Entries that Call.FromXml
            // cannot rebuild are skipped, so the returned count can be lower than the number of
            // call nodes.
            _eventCalls.Clear();
            // Only direct child elements named "call" are read, so the elements written by ToXml
            // must use that name to load back.
            var calls = elem.SelectNodes("call");
            foreach (var call in calls)
            {
                // The hookups given to the constructor go to every loaded call. With the
                // parameterless constructor they are null.
                Call entry = Call.FromXml(call as System.Xml.XmlElement, this._hooks);
                if (entry != null)
                {
                    _eventCalls.Add(entry);
                }
            }
            return _eventCalls.Count;
        }

        /// <summary>
        /// Capture the window state at the time when the event callbacks are recorded.
        /// </summary>
        /// <param name="dpiX">The window dpi in the x-direction.</param>
        /// <param name="dpiY">The window dpi in the y-direction.</param>
        /// <param name="viewport">The viewport coordinates in the window.</param>
        public void RecordWindowState(int dpiX, int dpiY, Rect viewport, int wkspSizeWidth, int wkspSizeHeight)
        {
            // The element belongs to a fresh private XmlDocument. To add it to another document, a
            // caller has to import it first.
            XmlDocument xdoc = new XmlDocument();
            // Replaces any earlier capture; only the latest window state is kept.
            _windowState = xdoc.CreateElement("WINDOW_STATE");

            XmlElement dpi = xdoc.CreateElement("dpi");
            dpi.SetAttribute("x", dpiX.ToString());
            dpi.SetAttribute("y", dpiY.ToString());
            _windowState.AppendChild(dpi);

            XmlElement xview = xdoc.CreateElement("viewport");
            xview.SetAttribute("x", viewport.X.ToString());
            xview.SetAttribute("y", viewport.Y.ToString());
            xview.SetAttribute("width", viewport.Width.ToString());
            xview.SetAttribute("height", viewport.Height.ToString());
            _windowState.AppendChild(xview);

            XmlElement xsize = xdoc.CreateElement("size");
            xsize.SetAttribute("width", wkspSizeWidth.ToString());
            xsize.SetAttribute("height", wkspSizeHeight.ToString());
            _windowState.AppendChild(xsize);
        }

        /// <summary>
        /// Add a notification as a record.
        /// </summary>
        /// <param name="notificationType">The notification to be recorded.</param>
        public void AddNotificationType(UINotification notificationType)
        {
            // A notification begins a new top-level entry. Calls recorded later while
            // InEventHandler is true are nested into it.
            _eventCalls.Add(new EventCallback()
            {
                Type = notificationType
            });

        }

        /// <summary>
        /// True if currently within an event handler, false otherwise.
        /// </summary>
        public bool InEventHandler { get; set; }

        /// <summary>
        /// Record a child method.
        /// </summary>
        /// <param name="method">The method to be recorded.</param>
        /// <returns>Returns true on success, false otherwise.</returns>
        public bool Record(MethodBase method)
        {
            return Record(method, null);
        }

        /// <summary>
        /// Record a method; while within an event handler it is included
        /// inside the preceding event callback.
        /// </summary>
        /// <param name="method">The method to be recorded.</param>
        /// <param name="args">Arguments that will be provided to the method.</param>
        /// <returns>Returns true on success, false otherwise.</returns>
        public bool Record(MethodBase method, params object[] args)
        {
            var paramTypes = from param in method.GetParameters().Cast<ParameterInfo>() select param.ParameterType;

            const BindingFlags bFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance;

            // The method is resolved on T by name and exact parameter types, so the recorded
            // MethodInfo belongs to T even when the caller passes a method from another type.
            // Overloads are told apart only by their parameter types.
            MethodInfo wscMethod = wscType.GetMethod(method.Name, bFlags, null, paramTypes.ToArray(), new ParameterModifier[5]);

            // When T has no method with the same name and signature, this throws instead of
            // returning false, so the method never returns false.
            if (wscMethod == null)
            {
                throw new ArgumentNullException(string.Format("No matching method found on {0} by the name of: {1}", wscType.FullName, method.ToString()));
            }

            Call call = new Call(wscMethod, args);

            // While an event handler runs, the call goes into the last notification rather than
            // the top level, so replay happens through that notification entry.
            if (this.InEventHandler)
            {
                AddCallbackToLastUINotification(call);
            }
            else
            {
                _eventCalls.Add(call);
            }
            return true;
        }

        /// <summary>
        /// Nests a call into the most recent EventCallback by replacing that entry with a new
        /// EventCallback built from the call, keeping the original notification type. If no
        /// EventCallback has been recorded yet, the call is dropped and nothing is added to the
        /// list.
        /// </summary>
        private void AddCallbackToLastUINotification(Call call)
        {
            if (_eventCalls.Count > 0) // At least 1 call recorded.
            {
                // Searches backwards so the call attaches to the latest notification, not the
                // first one.
                for (int i = _eventCalls.Count - 1; i >= 0; i--) // Find the last event.
                {
                    Call item = _eventCalls[i];
                    if (item is EventCallback evt) // Found it. Save the callback in the event along with the type.
                    {
                        _eventCalls[i] = new EventCallback(call)
                        {
                            Type = evt.Type
                        };
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Record a method using a CallAdaptive container
        /// for late-bind instance pointer support.
        /// </summary>
        /// <param name="method">The method to be recorded.</param>
        /// <param name="args">Arguments that will be provided to the method.</param>
        /// <returns>Returns true on success.</returns>
        public bool RecordAdaptive(MethodBase method, params object[] args)
        {
            // Same lookup as Record, but the call is wrapped in CallAdaptive so the instance can
            // be bound late at replay time.
            var paramTypes = from param in method.GetParameters().Cast<ParameterInfo>() select param.ParameterType;

            const BindingFlags bFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance;

            MethodInfo wscMethod = wscType.GetMethod(method.Name, bFlags, null, paramTypes.ToArray(), new ParameterModifier[5]);

            if (wscMethod == null)
            {
                throw new ArgumentNullException(string.Format("No matching method found on {0} by the name of: {1}", wscType.FullName, method.ToString()));
            }

            CallAdaptive call = new CallAdaptive(wscMethod, args);

            if (this.InEventHandler)
            {
                AddCallbackToLastUINotification(call);
            }
            else
            {
                _eventCalls.Add(call);
            }
            return true;
        }

        /// <summary>
        /// Play the user's recorded script back.
        /// </summary>
        /// <param name="owner">The instance the recorded calls are invoked on.</param>
        /// <returns>Returns the count of successfully replayed callbacks.</returns>
        public int Play(object owner)
        {
            // Replay is in recording order. An exception from Invoke stops the loop and is not
            // caught here, so calls after it do not run.
            int callCount = 0;
            if (_eventCalls != null && _eventCalls.Count >= 0)
            {
                foreach (var item in _eventCalls)
                {
                    item.Invoke(owner);
                    callCount++;
                }
            }

            return callCount;
        }

        /// <summary>
        /// Play the user's recorded script back.
        /// </summary>
        /// <param name="owner">The instance the recorded calls are invoked on.</param>
        /// <param name="action">Perform this action before playing back each
        /// recorded call.</param>
        /// <returns>Returns the count of played back event callbacks.</returns>
        public int Play(object owner, Action action)
        {
            int callCount = 0;
            if (_eventCalls != null && _eventCalls.Count >= 0)
            {
                foreach (var item in _eventCalls)
                {
                    // The action runs before every top-level entry, and nested calls inside a
                    // notification do not trigger it separately. For example, three entries run
                    // the action three times.
                    action();
                    item.Invoke(owner);
                    callCount++;
                }
            }

            return callCount;
        }

        /// <summary>
        /// Holds top-level entries in recording order, either plain calls or EventCallback
        /// notifications that carry nested calls.
        /// </summary>
        private List<Call> _eventCalls = new List<Call>();

        private XmlElement _windowState;

        /// <summary>
        /// Resolved once per closed generic type and used as the target for every method lookup.
        /// </summary>
        private readonly Type wscType = typeof(T);

        private Hookups _hooks;
    }
}
