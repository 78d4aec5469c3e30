/*
 * Keeps one static list of timestamped log lines that AddLog appends to, and each GUI pass draws
 * its count, a Clear button and one text area per entry.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using LionStudios.Mediation;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class LogView : ConsoleBase
    {
        private static string datePatt = @"dd/MM/yyyy hh:mm:ss tt";
        private static IList<string> events = new List<string>();

        public static void AddLog(string log)
        {
            string time = "[" + DateTime.Now.ToString(datePatt) + "] ";
            events.Add(time + log);
        }

        protected void OnGUI()
        {
            GUI.Label(new Rect(30, 100, 400, 30), "Event log count: " + events.Count);
            // An empty list short-circuits the OR, so no Clear button is drawn then.
            if (events.Count == 0 || GUI.Button(new Rect(440, 100, Constants.ButtonWidth / 2, 30), "Clear"))
            {
                events.Clear();
            }

            GUI.Label(new Rect(30, 150, 100, 30), "Last events: ");

            for (int i = 0; i < events.Count; i++)
            {
                // Rows stack 40 pixels apart from y=190, so the third entry (i=2) sits at y=270.
                GUI.TextArea(new Rect(30, 190 + (i * 40), 800, 35), events[i]);
            }
        }
    }
}
