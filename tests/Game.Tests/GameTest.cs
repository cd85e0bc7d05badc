using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine world and fresh game statics, as a new run of the game on this device.
public abstract class GameTest
{
	static readonly Type[] gameTypes = typeof(CFileData).Assembly.GetTypes();

	protected GameTest()
	{
		foreach (Type t in gameTypes)
			if (!t.ContainsGenericParameters) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
		EngineHost.Reset();
		ResetGameStatics();
	}

	// Zero every static of the game, then run the static constructors again (CFileData last: it reads the others).
	public static void ResetGameStatics()
	{
		foreach (Type t in gameTypes)
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		foreach (Type t in gameTypes)
			if (!t.ContainsGenericParameters && t != typeof(CFileData)) RunStaticConstructor(t);
		RestartCFileData();
	}

	// The game's save data is read once per run, in CFileData's static constructor.
	public static void RestartCFileData()
	{
		RunStaticConstructor(typeof(CFileData));
	}

	// Reflection's TypeInitializer.Invoke only makes sure the type was initialised once; a direct call runs it again.
	static void RunStaticConstructor(Type t)
	{
		if (t.TypeInitializer == null) return;
		DynamicMethod method = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
		ILGenerator il = method.GetILGenerator();
		il.Emit(OpCodes.Call, t.TypeInitializer);
		il.Emit(OpCodes.Ret);
		((Action)method.CreateDelegate(typeof(Action)))();
	}

	protected static void Click(GameObject button)
	{
		EngineHost.Click(EngineHost.ScreenCenter(button));
	}

	protected static void AssertNoScriptErrors()
	{
		Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Exceptions));
	}
}
