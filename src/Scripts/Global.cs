/// <summary>
/// Two static flags, one copy for the whole process, that any code can read and set.
/// </summary>
public static class Global {
	public static bool isTwoParamater;
	public static bool isAnnotation;
}
