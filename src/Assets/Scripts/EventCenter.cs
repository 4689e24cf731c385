/*
 * Provides a global, type-checked event bus. Listeners for each event key are stored as one
 * combined delegate in a static dictionary, and Broadcast invokes whatever is stored for that key.
 * Callbacks with zero to five arguments are supported through the CallBack delegate family. Every
 * add and remove first checks that the stored delegate and the new one have exactly the same type,
 * so a key carries a single signature while it stays in the table. A key is dropped once its last
 * listener is removed, and broadcasting a key that has no entry does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region 委托声明

/// <summary>
/// Each arity is a distinct delegate type, so a CallBack&lt;int&gt; and a CallBack&lt;int,int&gt;
/// can never share one event key.
/// </summary>
public delegate void CallBack();
public delegate void CallBack<T>(T arg);
public delegate void CallBack<T,X>(T arg1,X arg2);
public delegate void CallBack<T,X,Y>(T arg1,X arg2,Y arg3);
public delegate void CallBack<T,X,Y,Z>(T arg1,X arg2,Y arg3,Z arg4);

public delegate void CallBack<T,X,Y,Z,W>(T arg1,X arg2,Y arg3,Z arg4,W arg5);

#endregion

public class EventCenter
{
    #region 缓存事件并添加进监听

    /// <summary>
    /// Being static, the table lives for the whole run and across scene loads. A listener belonging
    /// to a destroyed object stays registered until it is removed.
    /// </summary>
    static Dictionary<EventType, Delegate> m_EventTable = new Dictionary<EventType, Delegate>();

    /// <summary>
    /// 添加监听之前，检测委托是否存在与合法性
    /// 不存在：将事件码和委托加进去
    /// 存在：检测委托是否为同一类型，
    /// 不是：则抛出异常
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="callBack">委托函数</param>
    static void OnListenerAdding(EventType eventType, Delegate callBack)
    {
        if (!m_EventTable.ContainsKey(eventType))
        {
            // A null entry is inserted so that the indexer reads below and in the calling
            // AddListener cannot throw for a new key.
            m_EventTable.Add(eventType, null);
        }
        Delegate d = m_EventTable[eventType];
        // The comparison is on the exact runtime type. Registering CallBack<int> on a key that
        // already holds CallBack<float> throws, while an empty entry accepts any type.
        if (d != null && d.GetType()!=callBack.GetType())
        {
            throw new Exception(string.Format("尝试为事件{0}添加不同类型的委托，当前事件所对应的委托是{1}，要添加的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
        }
    }

    /// <summary>
    /// 移除监听之前，检测委托是否存在与事件表内并且是否合法
    /// 不存在；则抛出异常
    /// 存在：检测类型是否为同一类型，
    /// 不是：抛出异常
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="callBack">委托函数</param>
    static void OnListenerRemoving(EventType eventType, Delegate callBack)
    {
        // Only the key and the delegate type are checked. Removing a callback that was never added
        // passes here and leaves the list unchanged.
        if (m_EventTable.ContainsKey(eventType))
        {
            Delegate d = m_EventTable[eventType];
            if (d == null)
            {
                throw new Exception(string.Format("移除监听错误：事件{0}没有对应的委托", eventType));
            }
            else if (d.GetType() != callBack.GetType())
            {
                throw new Exception(string.Format("移除监听错误：尝试为事件{0}移除不同类型的委托，当前委托类型为{1}，要移除的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
            }
        }
        else
        {
            // An unknown key throws, including a key already dropped. Removing a key's only
            // listener twice therefore fails the second time.
            throw new Exception(string.Format("移除监听错误：没有事件码{0}", eventType));
        }
    }

    /// <summary>
    /// 移除完成后，检测是否需要移除对应的键
    /// </summary>
    /// <param name="eventType"></param>
    static void OnListenerRemoved(EventType eventType)
    {
        // Delegate subtraction yields null once the last callback is gone. Removing the key then
        // lets a different signature be registered later.
        if (m_EventTable[eventType] == null)
        {
            m_EventTable.Remove(eventType);
        }
    }

    /// <summary>
    /// 添加无参CallBack
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="callBack">委托</param>
    public static void AddListener(EventType eventType, CallBack callBack)
    {
        OnListenerAdding(eventType, callBack);
        // Casting the null placeholder to CallBack and adding yields the callback itself. Adding
        // the same callback twice keeps both copies, so it runs twice per broadcast.
        m_EventTable[eventType] = (CallBack)m_EventTable[eventType] + callBack;

    }


    /// <summary>
    /// 添加一个参数CallBack
    /// </summary>
    /// <typeparam name="T">参数类型</typeparam>
    /// <param name="eventType">事件类型</param>
    /// <param name="callBack">Callback回调</param>
    public static void AddListener<T>(EventType eventType, CallBack<T> callBack)
    {
        OnListenerAdding(eventType, callBack);
        // The cast cannot fail here, because OnListenerAdding has already ruled out a stored
        // delegate of another type.
        m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] + callBack;
    }

    /// <summary>
    /// 添加两个参数CallBack
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void AddListener<T,X>(EventType eventType, CallBack<T,X> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T,X>)m_EventTable[eventType] + callBack;
    }

    /// <summary>
    /// 添加三个参数CallBack
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void AddListener<T,X,Y>(EventType eventType, CallBack<T, X, Y> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T,X,Y>)m_EventTable[eventType] + callBack;
    }

    /// <summary>
    /// 添加四个参数CallBack
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <typeparam name="Z"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void AddListener<T, X, Y, Z>(EventType eventType, CallBack<T, X, Y, Z> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z>)m_EventTable[eventType] + callBack;
    }

    /// <summary>
    /// The five-argument overload follows the same check-then-combine order as the others.
    /// </summary>
    public static void AddListener<T,X,Y,Z,W>(EventType eventType, CallBack<T, X, Y, Z, W> callBack)
    {
        OnListenerAdding(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z, W>)m_EventTable[eventType] + callBack;
    }

    #endregion

    #region 缓存事件并移除监听

    /// <summary>
    /// 移除无参回调
    /// </summary>
    /// <param name="eventType">事件类型</param>
    /// <param name="callBack">Callback回调</param>
    public static void RemoveListener(EventType eventType, CallBack callBack)
    {
        OnListenerRemoving(eventType, callBack);
        // Subtraction removes the last matching occurrence, matched by method and target. Removal
        // needs the same method group or delegate instance that was added; a new lambda from
        // another place does not match.
        m_EventTable[eventType] = (CallBack)m_EventTable[eventType] -callBack;
        // Must run after the subtraction, because it inspects the updated entry.
        OnListenerRemoved(eventType);
    }
    /// <summary>
    /// 移除一个参数回调
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void RemoveListener<T> (EventType eventType, CallBack<T> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        // OnListenerRemoving has required the key to exist, so this indexer read cannot throw.
        m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }
    /// <summary>
    /// 移除两个参数回调
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void RemoveListener<T,X>(EventType eventType, CallBack<T,X> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T,X>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }
    /// <summary>
    /// 移除三个参数回调
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void RemoveListener<T, X, Y>(EventType eventType, CallBack<T, X, Y> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T,X,Y>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }

    /// <summary>
    /// 移除四个参数回调
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <typeparam name="Z"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void RemoveListener<T, X, Y, Z>(EventType eventType, CallBack<T, X, Y, Z> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }


    /// <summary>
    /// 移除五个参数回调
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <typeparam name="Z"></typeparam>
    /// <typeparam name="W"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="callBack"></param>
    public static void RemoveListener<T,X,Y,Z,W>(EventType eventType, CallBack<T, X, Y, Z, W> callBack)
    {
        OnListenerRemoving(eventType, callBack);
        m_EventTable[eventType] = (CallBack<T, X, Y, Z, W>)m_EventTable[eventType] - callBack;
        OnListenerRemoved(eventType);
    }
    #endregion

    #region  缓存事件并进行对应广播

    /// <summary>
    /// 广播不带参数的事件
    /// </summary>
    /// <param name="eventType"></param>
    public static void Broadcast(EventType eventType)
    {
        Delegate d;
        // A key with no entry is silently ignored, since OnListenerRemoved deletes keys with no
        // listeners left.
        if(m_EventTable.TryGetValue(eventType,out d))
        {
            // The as cast returns null on a signature mismatch, and this is reported as an
            // exception rather than skipped.
            CallBack cb = d as CallBack;
            if (cb != null)
            {
                // cb is an immutable snapshot, so a listener that adds or removes listeners during
                // this call changes only later broadcasts. If any listener throws, the ones after
                // it are not run and the exception reaches the caller.
                cb();
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    /// <summary>
    /// 广播带有一个参数的事件
    /// </summary>
    /// <typeparam name="T">第一个参数类型</typeparam>
    /// <param name="eventType">事件类型</param>
    /// <param name="arg">参数</param>
    public static void Broadcast<T>(EventType eventType,T arg)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // T must equal the registered argument type exactly. Type inference takes it from the
            // argument, so Broadcast(key, 5) looks for CallBack<int> and throws against a
            // CallBack<float> listener.
            CallBack<T> cb = d as CallBack<T>;
            if (cb != null)
            {
                cb(arg);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    /// <summary>
    /// 广播带有两个参数的事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    public static void Broadcast<T,X>(EventType eventType,T arg1,X arg2)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Argument order is part of the type, so CallBack<int,string> and CallBack<string,int>
            // are different and throw against each other.
            CallBack<T,X> cb = d as CallBack<T,X>;
            if (cb != null)
            {
                cb(arg1,arg2);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    /// <summary>
    /// 广播带有三个参数的事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    public static void Broadcast<T,X,Y>(EventType eventType,T arg1, X arg2, Y arg3)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T,X,Y> cb = d as CallBack<T,X,Y>;
            if (cb != null)
            {
                cb(arg1,arg2,arg3);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    /// <summary>
    /// 广播带有四个参数的函数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="X"></typeparam>
    /// <typeparam name="Y"></typeparam>
    /// <typeparam name="Z"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    /// <param name="arg4"></param>
    public static void Broadcast<T, X, Y, Z>(EventType eventType, T arg1, X arg2, Y arg3, Z arg4)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X, Y, Z> cb = d as CallBack<T, X, Y, Z>;
            if (cb != null)
            {
                cb(arg1, arg2, arg3, arg4);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }

    public static void Broadcast<T,X,Y,Z,W>(EventType eventType,T arg1,X arg2,Y arg3,Z arg4,W arg5)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            CallBack<T, X, Y, Z, W> cb = d as CallBack<T, X, Y, Z, W>;
            if (cb != null)
            {
                cb(arg1, arg2, arg3, arg4,arg5);
            }
            else
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
        }
    }
    #endregion

}
