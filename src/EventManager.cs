/*
 * Queues named events and later delivers them to one registered callback per name. Dispatch only
 * appends to a locked list. Update, called by an owner each frame, drains that list in order, and
 * _dispatch splits each packet into its name (element 0) and its arguments. Register replaces any
 * callback already stored for a name rather than adding to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventManager {
    private static EventManager _instance = null;
    public delegate void EventCallback(params object[] objects);

    private Dictionary<string, EventCallback> _eventDictionary;


    private static EventManager eventManager;

    private ArrayList _eventArr = new ArrayList();

    private EventManager() {
        _init();
    }


    /// <summary>
    /// Creates the single instance on first call; this check takes no lock, unlike Dispatch and
    /// Update.
    /// </summary>
    public static EventManager Instance() {
        if (_instance == null) {
            _instance = new EventManager();
        }
        return _instance;
    }

    private void _init() {
        if (_eventDictionary == null) {
            _eventDictionary = new Dictionary<string, EventCallback>();
        }
    }


    public void Register(string eventName, EventCallback eventCallback) {
        if (_eventDictionary.ContainsKey(eventName)) {
            if (_eventDictionary[eventName] != null) {
                Debug.Log("RPC is already registered!" + eventName);
            }

            _eventDictionary[eventName] = eventCallback;
        }
        else {
            _eventDictionary.Add(eventName, eventCallback);
        }
    }

    public void Unregister(string eventName, EventCallback eventCallback) {
        if (!_eventDictionary.ContainsKey(eventName)) {
            return;
        }

        // Removing the last delegate leaves the key mapped to null, which _dispatch treats as
        // having no callback.
        _eventDictionary[eventName] -= eventCallback;
    }

    public void Dispatch(object[] eventData) {
        lock (this) {
            _eventArr.Add(eventData);
        }
    }

    public void _dispatch(object[] packArr) {
        string eventName = packArr[0] as string;
        if (!_eventDictionary.ContainsKey(eventName) || _eventDictionary[eventName] == null) {
            Debug.Log("no callback for eventName: " + eventName);
            return;
        }

        // Example: a packet {"Win", 3, true} becomes args {3, true}; a packet holding only a name
        // gives an empty array.
        object[] args = new object[packArr.Length - 1];
        System.Array.Copy(packArr, 1, args, 0, args.Length);
        _eventDictionary[eventName].Invoke(args);
    }

    public void Update() {
        lock (this) {
            if (_eventArr.Count > 0) {
                int count = _eventArr.Count;
                // Callbacks run while the lock is held. Only the count taken here is dispatched and
                // removed; anything a callback queues during the loop waits for the next Update.
                for (int i = 0; i < count; i++) {
                    object[] tempPackArr = (object[])_eventArr[i];
                    _dispatch(tempPackArr);
                }

                _eventArr.RemoveRange(0, count);
            }
        }
    }

    public void _Dispatch() {
    }

    /// <summary>
    /// Only registrations are dropped; events still queued are delivered later and logged as having
    /// no callback.
    /// </summary>
    public void Clear() {
        _eventDictionary = new Dictionary<string, EventCallback>();
    }
}
