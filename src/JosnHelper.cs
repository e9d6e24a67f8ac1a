/*
 * Produces new integer lists of years and months on each call; neither method keeps any state
 * between calls.
 */
using System;
using System.Collections.Generic;

namespace Comm.Helper
{
    public static class JosnHelper
    {
        public static List<int> GetYear()
        {
            List<int> years = new List<int>();
            // Counting 61 values up from thirty years back covers the current year and thirty
            // years on each side of it, inclusive.
            int year = DateTime.Now.Year - 30;
            for (int i = 0; i < 61; i++)
            {
                years.Add(year++);
            }
            return years;
        }
        public static List<int> GetMonth()
        {
            List<int> months = new List<int>();
           
            for (int i = 1; i <= 12; i++)
            {
                months.Add(i);
            }
            return months;
        }
    }
}
