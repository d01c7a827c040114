// Stand-in for the program's string decoder, which is not part of this source. It decodes
// nothing: GetString returns the number's digits as text, so equal numbers give equal names and
// different numbers give different ones. Folder and file names, file patterns, formats, control
// and resource names are therefore these digits, not the program's real strings.
public static class StringDecoder
{
    public static string GetString(int number)
    {
        return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
