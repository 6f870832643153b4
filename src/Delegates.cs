/*
 * Void event delegates taking nothing, a float, an int, or one to three typed arguments.
 */
using UnityEngine;

public delegate void ED_Void();
public delegate void ED_Void_F(float value);
public delegate void ED_Void_I(int value);
public delegate void ED_1Param<T>(T p1);
public delegate void ED_2Param<T1, T2>(T1 p1, T2 p2);
public delegate void ED_3Param<T1, T2, T3>(T1 p1, T2 p2, T3 p3);
