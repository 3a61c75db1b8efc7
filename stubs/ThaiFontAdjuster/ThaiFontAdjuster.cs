// Stand-in for the Thai font adjustment package: moves Thai marks that sit over a tall consonant
// onto their shifted glyphs, so they do not collide with the consonant's tall stroke. The shifted
// glyphs are the common private-use layout Thai fonts use for them (U+F701..U+F717).
using System.Text;

public static class ThaiFontAdjuster
{
    public static string Adjust(string text)
    {
        if (string.IsNullOrEmpty(text)) { return text; }

        var sb = new StringBuilder(text.Length);
        bool onTall = false;    // the current cluster's consonant is tall
        bool hasAbove = false;  // an above vowel already sits on it

        foreach (char c in text)
        {
            if (IsConsonant(c))
            {
                // A consonant starts a new cluster.
                onTall = IsTall(c);
                hasAbove = false;
                sb.Append(c);
            }
            else if (IsAboveVowel(c))
            {
                sb.Append(onTall && !hasAbove ? ShiftedAboveVowel(c) : c);
                hasAbove = true;
            }
            else if (IsBelowVowel(c))
            {
                // Below vowels sit under the consonant, so a tone mark after one is still
                // directly over the consonant.
                sb.Append(c);
            }
            else if (IsToneMark(c))
            {
                if (onTall) { sb.Append(hasAbove ? (char)(c - 0x0E48 + 0xF713) : (char)(c - 0x0E48 + 0xF705)); }
                else { sb.Append(c); }
                // Only one tone mark belongs to a cluster.
                onTall = false;
            }
            else
            {
                // Anything else (following vowels, spaces, Latin text) ends the cluster.
                onTall = false;
                hasAbove = false;
                sb.Append(c);
            }
        }

        return sb.ToString();
    }

    static bool IsConsonant(char c)
    {
        return c >= '\u0E01' && c <= '\u0E2E';
    }

    // Po pla, fo fa, fo fan and lo chula: the consonants whose stroke rises above the line.
    static bool IsTall(char c)
    {
        return c == '\u0E1B' || c == '\u0E1D' || c == '\u0E1F' || c == '\u0E2C';
    }

    // Mai han-akat, sara i, sara ii, sara ue, sara uee, maitaikhu and nikhahit.
    static bool IsAboveVowel(char c)
    {
        return c == '\u0E31' || (c >= '\u0E34' && c <= '\u0E37') || c == '\u0E47' || c == '\u0E4D';
    }

    // Sara u, sara uu and phinthu.
    static bool IsBelowVowel(char c)
    {
        return c >= '\u0E38' && c <= '\u0E3A';
    }

    // Mai ek, mai tho, mai tri, mai chattawa and thanthakhat.
    static bool IsToneMark(char c)
    {
        return c >= '\u0E48' && c <= '\u0E4C';
    }

    static char ShiftedAboveVowel(char c)
    {
        switch (c)
        {
            case '\u0E31': return '\uF710';
            case '\u0E47': return '\uF712';
            case '\u0E4D': return '\uF711';
            default: return (char)(c - 0x0E34 + 0xF701); // U+0E34..U+0E37
        }
    }
}
