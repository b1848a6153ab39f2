/// <summary>
/// Holds a fixed build timestamp that startup passes to the app toolkit.
/// </summary>
static class Builtin {
    public static readonly System.DateTime CompileTime = new System.DateTime(2022, 03, 21, 15, 40, 14, 675, System.DateTimeKind.Unspecified).AddTicks(2136);
}
