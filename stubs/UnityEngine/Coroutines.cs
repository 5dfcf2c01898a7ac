// Stand-in for the Unity engine: coroutines and the yield instructions they wait on. A coroutine runs
// to its first yield when started, then is resumed by EngineLoop in the phase its yield asks for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal object m_Wait;
		internal float m_ResumeAt;
		internal int m_YieldFrame;
		internal bool m_Done;
	}

	/// <summary>What Application.LoadLevelAsync returns; done once the level is loaded.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
	}

	internal enum CoroutinePhase
	{
		FixedUpdate,
		Update,
		EndOfFrame,
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			s_All.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.m_Done)
			{
				Finish(co);
				return;
			}
			object wait = co.m_Routine.Current;
			if (wait is IEnumerator nested)
				wait = Start(co.m_Owner, nested, null);
			co.m_Wait = wait;
			co.m_YieldFrame = Time.frameCount;
			if (wait is WaitForSeconds w)
				co.m_ResumeAt = Time.time + w.m_Seconds;
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			s_All.Remove(co);
		}

		static bool Ready(Coroutine co, CoroutinePhase phase)
		{
			object wait = co.m_Wait;
			if (wait is WaitForFixedUpdate)
				return phase == CoroutinePhase.FixedUpdate && Time.frameCount > co.m_YieldFrame;
			if (wait is WaitForEndOfFrame)
				return phase == CoroutinePhase.EndOfFrame;
			if (phase != CoroutinePhase.Update)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= co.m_ResumeAt;
			if (wait is Coroutine nested)
				return nested.m_Done;
			if (wait is AsyncOperation op)
				return op.m_Done;
			if (wait is WWW www)
				return www.isDone;
			return Time.frameCount > co.m_YieldFrame;
		}

		internal static void Resume(CoroutinePhase phase)
		{
			foreach (Coroutine co in s_All.ToArray())
			{
				if (co.m_Done)
					continue;
				// Only destruction stops a coroutine here. Unity also stops an object's coroutines
				// when the object is deactivated.
				if (co.m_Owner.m_Destroyed)
				{
					Finish(co);
					continue;
				}
				if (Ready(co, phase))
					Advance(co);
			}
		}

		/// <summary>Stops the owner's coroutines, or only those started by that method name.</summary>
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_All.ToArray())
				if (co.m_Owner == (object)owner && (methodName == null || co.m_MethodName == methodName))
					Finish(co);
		}
	}
}
