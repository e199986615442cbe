/*
 * Turns Arabic text given in reading order into a string of substitute characters. Each letter is
 * looked up in one of four tables, chosen by whether its neighbours join to it, and the result is
 * then reversed so that a left-to-right renderer shows it right to left. ArabicToSymbolConvertor
 * walks the trimmed input. hasSpecialPrev and hasSpecialAfter test the previous and next character
 * against two fixed sets, and the four Search methods each map one character. The tables cover
 * only the listed Arabic letters, the ten digits and a few punctuation marks; anything else comes
 * out as a space.
 */
using System;
using UnityEngine;
public class ArabicReader  {
    public GameObject gm;
    
    public float ChangeTime = 5f;
    
    /// <summary>
    /// Characters after which the next letter cannot join back. These are the Arabic letters that
    /// never connect forward (ا د ذ ر ز و) and hamza, plus the space, the digits and some
    /// punctuation. A character that follows one of these starts a new joined run.
    /// </summary>
    string PrevNoConnectionLetters = "ادذرزوء 1234567890 \\.,:\"/-[]";
    /// <summary>
    /// Characters before which a letter ends its run: hamza, the space, digits and punctuation.
    /// Letters such as ا are absent because they still join to the letter before them.
    /// </summary>
    string AfterNoConnectionLetters = "ء 1234567890\\.,:\"/-[]";


    /// <summary>
    /// IsNumber skips the final reversal, leaving the mapped characters in input order.
    /// </summary>
    public string ArabicToSymbolConvertor(string arSrc, bool IsNumber = false)
    {
        string HdSrc = string.Empty;

        int i = 0;

        // Only leading and trailing whitespace is removed; inner spaces stay and act as word
        // breaks through the two sets.
        arSrc = arSrc.Trim();

        if (arSrc.Length == 0)
        {
            // An empty or all-whitespace input returns the empty string.
            return HdSrc;
        }

        // A lone character has no neighbours, so it always takes PlainLetterSearch.
        if (arSrc.Length == 1)
        {
            HdSrc += PlainLetterSearch(arSrc[0]);
        }
        else
        {
            // The loop stops one short of the end; the last character is handled after it, where
            // there is no next character to test.
            for (i = 0; i < arSrc.Length - 1; i++)
            {

                // The first character has no previous one. It takes PlainLetterSearch if the next
                // character cannot join it, and FirstLetterSearch otherwise.
                if (i == 0)
                {
                    //first

                    if (hasSpecialAfter(arSrc[i + 1]))
                    {
                        HdSrc += PlainLetterSearch(arSrc[i]);
                    }
                    else
                    {
                        HdSrc += FirstLetterSearch(arSrc[i]);
                    }
                }
                else
                {

                    //middle
                    if (hasSpecialPrev(arSrc[i - 1]))
                    {
                        // A letter after a non-joining character starts a run: plain if the next
                        // character also breaks the join, initial otherwise.
                        if (hasSpecialAfter(arSrc[i + 1]))
                        {
                            HdSrc += PlainLetterSearch(arSrc[i]);
                        }
                        else
                        {
                            HdSrc += FirstLetterSearch(arSrc[i]);
                        }
                    }
                    else if (hasSpecialAfter(arSrc[i + 1]))
                    {
                        // Joined from the previous letter but not to the next, so the final table
                        // applies.
                        HdSrc += LastLetterSearch(arSrc[i]);
                    }
                    else
                    {
                        // Joined on both sides, so the middle table applies.
                        HdSrc += MiddleLetterSearch(arSrc[i]);
                    }
                }


            }

            // After the loop, i equals Length - 1. The last letter takes PlainLetterSearch after a
            // non-joining character and LastLetterSearch otherwise. For "با", ب is first and ا is
            // not in AfterNoConnectionLetters, so ب uses FirstLetterSearch; ب is not in
            // PrevNoConnectionLetters, so ا uses LastLetterSearch. In "دب", د uses
            // FirstLetterSearch and ب, following د, uses PlainLetterSearch.
            if (hasSpecialPrev(arSrc[i - 1]))
            {
                HdSrc += PlainLetterSearch(arSrc[i]);
            }
            else
            {
                HdSrc += LastLetterSearch(arSrc[i]);
            }

        }


        // The output is built in reading order, first letter first; reversing it puts the first
        // letter at the right end when the string is drawn left to right. Numbers keep their order
        // when IsNumber is true.
        if (!IsNumber)
        {
            char[] chr = HdSrc.ToCharArray();

            Array.Reverse(chr);

            return new string(chr);
        }
        else
        {
            return HdSrc;
        }
    }

    /// <summary>
    /// Standalone table: maps each listed Arabic letter, digit and punctuation mark to one output
    /// character. Anything unlisted, including Latin letters and '.', returns the space that r
    /// starts with.
    /// </summary>
    char PlainLetterSearch(char s)
    {
        char r = ' ';

        switch (s)
        {
            case 'ا':
                r = 'Â';
                break;
            case 'ب':
                r = 'Ä';
                break;
            case 'ت':
                r = '@';
                break;
            case 'ث':
                r = 'D';
                break;
            case 'ج':
                r = 'H';
                break;
            case 'ح':
                r = 'L';
                break;
            case 'خ':
                r = 'P';
                break;
            case 'د':
                r = 'T';
                break;
            case 'ذ':
                r = 'V';
                break;
            case 'ر':
                r = 'Y';
                break;
            case 'ز':
                r = 'a';
                break;
            case 'س':
                r = 'c';
                break;
            case 'ش':
                r = 'g';
                break;
            case 'ص':
                r = 'k';
                break;
            case 'ض':
                r = 'o';
                break;
            case 'ط':
                r = 's';
                break;
            case 'ظ':
                r = 'w';
                break;
            case 'ع':
                r = '~';
                break;
            case 'غ':
                r = '‚';
                break;
            case 'ف':
                r = '†';
                break;
            case 'ق':
                r = 'Š';
                break;
            case 'ك':
                r = 'Ž';
                break;
            case 'ل':
                r = '’';
                break;
            case 'م':
                r = '–';
                break;
            case 'ن':
                r = 'š';
                break;
            case 'و':
                r = '¢';
                break;
            case 'ه':
                r = 'ž';
                break;
            case 'ي':
                r = '¤';
                break;
            case 'ى':
                r = '¬';
                break;
            case 'ء':
                r = '¨';
                break;
            case 'ة':
                r = '°';
                break;
            case 'ئ':
                r = '²';
                break;
            // Digits map to the same characters in all four tables, so a digit's neighbours never
            // change its output.
            case '1':
                r = 'É';
                break;
            case '2':
                r = 'Ê';
                break;
            case '3':
                r = 'Ë';
                break;
            case '4':
                r = 'Ì';
                break;
            case '5':
                r = 'Í';
                break;
            case '6':
                r = 'Î';
                break;
            case '7':
                r = 'Ï';
                break;
            case '8':
                r = 'Ð';
                break;
            case '9':
                r = 'Ñ';
                break;
            case '0':
                r = 'È';
                break;
            // Punctuation passes through unchanged here; of the marks, only ':' is listed in the
            // other three tables.
            case '\\':
                r = '\\';
                break;
            case '/':
                r = '/';
                break;
            case ';':
                r = ';';
                break;
            case ',':
                r = ',';
                break;
            case '"':
                r = '"';
                break;
            case '-':
                r = '-';
                break;
            case '[':
                r = '[';
                break;
            case ']':
                r = ']';
                break;
            case ':':
                r = ':';
                break;
        }

        return r;
    }
    /// <summary>
    /// Table for a letter that begins a joined run; unlisted characters, including every
    /// punctuation mark except ':', give a space.
    /// </summary>
    char FirstLetterSearch(char s)
    {
        char r = ' ';

        switch (s)
        {
            // The letters that never join forward (ا د ذ ر ز و) share their entries with
            // PlainLetterSearch, as do ى, ء and ة.
            case 'ا':
                r = 'Â';
                break;
            case 'ب':
                r = '7';
                break;
            case 'ت':
                r = 'A';
                break;
            case 'ث':
                r = 'E';
                break;
            case 'ج':
                r = 'I';
                break;
            case 'ح':
                r = 'M';
                break;
            case 'خ':
                r = 'Q';
                break;
            case 'د':
                r = 'T';
                break;
            case 'ذ':
                r = 'V';
                break;
            case 'ر':
                r = 'Y';
                break;
            case 'ز':
                r = 'a';
                break;
            case 'س':
                r = 'd';
                break;
            case 'ش':
                r = 'h';
                break;
            case 'ص':
                r = 'l';
                break;
            case 'ض':
                r = 'p';
                break;
            case 'ط':
                r = 't';
                break;
            case 'ظ':
                r = 'x';
                break;
            case 'ع':
                r = 'ã';
                break;
            case 'غ':
                r = 'ƒ';
                break;
            case 'ف':
                r = '‡';
                break;
            case 'ق':
                r = '‹';
                break;
            case 'ك':
                r = 'ü';
                break;
            case 'ل':
                r = '“';
                break;
            case 'م':
                r = '—';
                break;
            case 'ن':
                r = '›';
                break;
            case 'و':
                r = '¢';
                break;
            case 'ه':
                r = 'Ÿ';
                break;
            case 'ي':
                r = '¥';
                break;
            case 'ى':
                r = '¬';
                break;
            case 'ء':
                r = '¨';
                break;
            case 'ة':
                r = '°';
                break;
            case 'ئ':
                r = '³';
                break;
            case '1':
                r = 'É';
                break;
            case '2':
                r = 'Ê';
                break;
            case '3':
                r = 'Ë';
                break;
            case '4':
                r = 'Ì';
                break;
            case '5':
                r = 'Í';
                break;
            case '6':
                r = 'Î';
                break;
            case '7':
                r = 'Ï';
                break;
            case '8':
                r = 'Ð';
                break;
            case '9':
                r = 'Ñ';
                break;
            case '0':
                r = 'È';
                break;
            case ':':
                r = ':';
                break;
        }

        return r;
    }
    /// <summary>
    /// Table for a letter joined on both sides, with the same space default for unlisted
    /// characters.
    /// </summary>
    char MiddleLetterSearch(char s)
    {
        char r = ' ';

        switch (s)
        {
            // The letters that join only backward share their entries with LastLetterSearch in
            // this table.
            case 'ا':
                r = 'Ã';
                break;
            case 'ب':
                r = '8';
                break;
            case 'ت':
                r = 'B';
                break;
            case 'ث':
                r = 'F';
                break;
            case 'ج':
                r = 'J';
                break;
            case 'ح':
                r = 'N';
                break;
            case 'خ':
                r = 'R';
                break;
            case 'د':
                r = 'U';
                break;
            case 'ذ':
                r = 'W';
                break;
            case 'ر':
                r = '`';
                break;
            case 'ز':
                r = 'b';
                break;
            case 'س':
                r = 'e';
                break;
            case 'ش':
                r = 'i';
                break;
            case 'ص':
                r = 'm';
                break;
            case 'ض':
                r = 'q';
                break;
            case 'ط':
                r = 'u';
                break;
            case 'ظ':
                r = 'y';
                break;
            case 'ع':
                r = '€';
                break;
            case 'غ':
                r = '„';
                break;
            case 'ف':
                r = 'ˆ';
                break;
            case 'ق':
                r = 'Œ';
                break;
            case 'ك':
                r = 'ý';
                break;
            case 'ل':
                r = '”';
                break;
            case 'م':
                r = '˜';
                break;
            case 'ن':
                r = 'œ';
                break;
            case 'و':
                r = '£';
                break;
            case 'ه':
                r = 'ÿ';
                break;
            case 'ي':
                r = '¦';
                break;
            case 'ى':
                r = '¯';
                break;
            case 'ء':
                r = '¨';
                break;
            case 'ئ':
                r = '´';
                break;
            case 'ة':
                r = 'B';
                break;
            case '1':
                r = 'É';
                break;
            case '2':
                r = 'Ê';
                break;
            case '3':
                r = 'Ë';
                break;
            case '4':
                r = 'Ì';
                break;
            case '5':
                r = 'Í';
                break;
            case '6':
                r = 'Î';
                break;
            case '7':
                r = 'Ï';
                break;
            case '8':
                r = 'Ð';
                break;
            case '9':
                r = 'Ñ';
                break;
            case '0':
                r = 'È';
                break;
            case ':':
                r = ':';
                break;
        }

        return r;
    }
    /// <summary>
    /// Table for a letter joined only to the letter before it. It is used inside a word when the
    /// next character breaks the join, and for the last character of the input.
    /// </summary>
    char LastLetterSearch(char s)
    {
        char r = ' ';

        switch (s)
        {
            case 'ا':
                r = 'Ã';
                break;
            case 'ب':
                r = '9';
                break;
            case 'ت':
                r = 'C';
                break;
            case 'ث':
                r = 'G';
                break;
            case 'ج':
                r = 'K';
                break;
            case 'ح':
                r = 'O';
                break;
            case 'خ':
                r = 'S';
                break;
            case 'د':
                r = 'U';
                break;
            case 'ذ':
                r = 'W';
                break;
            case 'ر':
                r = '`';
                break;
            case 'ز':
                r = 'b';
                break;
            case 'س':
                r = 'f';
                break;
            case 'ش':
                r = 'j';
                break;
            case 'ص':
                r = 'n';
                break;
            case 'ض':
                r = 'r';
                break;
            case 'ط':
                r = 'v';
                break;
            case 'ظ':
                r = 'z';
                break;
            case 'ع':
                r = 'ú';
                break;
            case 'غ':
                r = '…';
                break;
            case 'ف':
                r = '‰';
                break;
            case 'ق':
                r = 'û';
                break;
            case 'ك':
                r = '‘';
                break;
            case 'ل':
                r = '•';
                break;
            case 'م':
                r = '™';
                break;
            case 'ن':
                r = 'þ';
                break;
            case 'و':
                r = '£';
                break;
            case 'ه':
                r = '¡';
                break;
            case 'ي':
                r = '§';
                break;
            case 'ى':
                r = '¯';
                break;
            case 'ء':
                r = '¨';
                break;
            case 'ة':
                r = '±';
                break;
            case 'ئ':
                r = 'µ';
                break;
            case '1':
                r = 'É';
                break;
            case '2':
                r = 'Ê';
                break;
            case '3':
                r = 'Ë';
                break;
            case '4':
                r = 'Ì';
                break;
            case '5':
                r = 'Í';
                break;
            case '6':
                r = 'Î';
                break;
            case '7':
                r = 'Ï';
                break;
            case '8':
                r = 'Ð';
                break;
            case '9':
                r = 'Ñ';
                break;
            case '0':
                r = 'È';
                break;
            case ':':
                r = ':';
                break;
        }

        return r;
    }


    /// <summary>
    /// Linear scan of PrevNoConnectionLetters; true when the character before the current one does
    /// not join forward.
    /// </summary>
    bool hasSpecialPrev(char s)
    {
        foreach (char n in PrevNoConnectionLetters)
            if (s == n)
                return true;

        return false;
    }
    /// <summary>
    /// Linear scan of AfterNoConnectionLetters; true when the character after the current one
    /// breaks the join, so the current letter ends its run.
    /// </summary>
    bool hasSpecialAfter(char s)
    {
        foreach (char n in AfterNoConnectionLetters)
            if (s == n)
                return true;

        return false;
    }

}
