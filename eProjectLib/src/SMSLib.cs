/*
 * Counts characters, message parts and comma-separated mobile numbers for SMS text.
 */
using System;
using System.Collections.Generic;

namespace eProjectLib
{
    public static  class SMSLib
    {
        public static int CountSMSCharacters(string Text)
        {
            int SMS=0;
            string TR = Text;
            // Counts UTF-16 chars, the same as Text.Length, and Text must not be null.
            foreach (var item in TR)
            {
                SMS++;
            }
            return SMS;
        }

        public static int CountSMS(int SMSCharacters)
        {
            int SMSNo = 0;
            // This is integer division plus one: 0 gives 1, and 170 gives 2.
            SMSNo = SMSCharacters / 160;
            return SMSNo += 1;
        }

        public static int CountMobileNumbers(string ListOfMobiles)
        {
            int CountMN = 0;
            List<string> Numbers = new List<string>();
            char[] Sperator = { '\0' };
            Sperator[0] = ',';
            Numbers.AddRange(ListOfMobiles.Split(Sperator, StringSplitOptions.RemoveEmptyEntries));
            foreach (var item in Numbers)
            {
                // Entries are not trimmed, so spaces count toward the 10 to 14 character length.
                // For example, "12345,1234567890" gives 1.
                if (item.Length > 9 && item.Length < 15)
                    CountMN++;
            }
            return CountMN;
        }
    }
}
