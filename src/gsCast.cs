/// <summary>
/// Stand-in for the decoder of the hidden object names (see gsResources.SoSakPrice): the key
/// table is not part of the program, so the name is given back as it was written.
/// </summary>
public static class gsCast
{
    public static string SacDemo(string code)
    {
        return code;
    }
}
