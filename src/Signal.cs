/*
 * Signal keeps a list of GameObject and method-name pairs and calls each one through SendMessage
 * when dispatched. Targets can be permanent or one-shot, and a one-shot target is removed after
 * its first delivery. A signal built with an argument type only forwards values whose runtime type
 * name matches it exactly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Signal {
    public string argType;

    /// <summary>
    /// Set only by the parameterless constructor, so Clear affects the most recent Signal built
    /// that way.
    /// </summary>
    private static Signal instance;

    private List<SignalTarget> signalTargets = new List<SignalTarget>();

    public Signal() {
        instance = this;
    }

    public Signal(Type argType) {
        this.argType = argType.FullName;
    }

    public static void Clear() {
        instance.RemoveAll();
    }

    public void Add(GameObject Target, string Method) {
        // A pair counts as a duplicate when it has the same instance ID and method name. A
        // duplicate is ignored, so AddOnce cannot turn an existing permanent entry into a one-shot
        // one.
        if (!ContainsTarget(Target, Method)) {
            signalTargets.Add(new SignalTarget(Target, Method, false));
        }
    }

    public void AddOnce(GameObject Target, string Method) {
        if (!ContainsTarget(Target, Method)) {
            signalTargets.Add(new SignalTarget(Target, Method, true));
        }
    }

    public void Remove(GameObject Target, string Method) {
        // Walks backwards, so RemoveAt does not shift entries that are still to be checked.
        for (int i = signalTargets.Count - 1; i >= 0; i--) {
            SignalTarget signalTarget = signalTargets[i];
            if (Target == signalTarget.obj) {
                if (Method == signalTarget.method) {
                    signalTargets.RemoveAt(i);
                }
            }
        }
    }

    public void RemoveAll() {
        // Replaces the list instead of clearing it. Because a dispatch in progress checks Contains
        // against the current list, any targets left in its snapshot are then skipped.
        signalTargets = new List<SignalTarget>();
    }

    public void Dispatch() {
        // Walks a copy, so a target removed during the dispatch takes no other target's turn.
        foreach (SignalTarget signalTarget in signalTargets.ToArray()) {
            if (!signalTargets.Contains(signalTarget)) continue;
            // Inactive or destroyed targets are skipped but kept, and a one-shot target is only
            // removed once its message has been sent.
            if (signalTarget != null && signalTarget.obj != null && signalTarget.obj.activeInHierarchy) {
                signalTarget.obj.SendMessage(signalTarget.method, SendMessageOptions.DontRequireReceiver);
                if (signalTarget.isOneShot) {
                    signalTargets.Remove(signalTarget);
                }
            }
        }
    }

    public void Dispatch(object value) {
        if (argType != null) {
            foreach (SignalTarget signalTarget in signalTargets.ToArray()) {
                if (!signalTargets.Contains(signalTarget)) continue;
                // Compares full type names exactly, so a value of a derived type does not match
                // the declared base type.
                if (argType.Equals(value.GetType().FullName) && signalTarget != null && signalTarget.obj != null && signalTarget.obj.activeInHierarchy) {
                    signalTarget.obj.SendMessage(signalTarget.method, value, SendMessageOptions.DontRequireReceiver);
                    if (signalTarget.isOneShot) {
                        signalTargets.Remove(signalTarget);
                    }
                }
                else {
                    if (signalTarget != null && signalTarget.obj != null && signalTarget.obj.activeInHierarchy) {
                        // Logged once for each active target, so one bad dispatch can produce
                        // several errors.
                        Debug.LogError("Incorrect parameter type, expected [" + argType + "], got [" + value.GetType().FullName + "].");
                    }
                }
            }
        }
        else {
            // Without an argument type, the value is dropped and a plain dispatch is sent.
            Dispatch();
        }
    }

    private bool ContainsTarget(GameObject Target, string Method) {
        foreach (SignalTarget target in signalTargets) {
            if (target.obj.GetInstanceID() == Target.GetInstanceID() && target.method == Method) {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Holds one registration: the receiving object, the message name and the one-shot flag.
/// </summary>
public class SignalTarget {
    public string method;
    public GameObject obj;
    public bool isOneShot;

    public SignalTarget(GameObject go, string Method, bool OneShot) {
        method = Method;
        obj = go;
        isOneShot = OneShot;
    }
}
