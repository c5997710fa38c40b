/*
 * Shows a random entry from the bundled przyslowia.txt list in the haslo text block and starts a
 * countdown storyboard. When the countdown completes, the shared end sound plays and a message box
 * appears. The list is loaded lazily, once per page instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;
using System.IO;
using System.Windows.Resources;

namespace Kalambury
{
    public partial class Przyslowia : PhoneApplicationPage
    {
        // Konstruktor
        public Przyslowia()
        {
            SoundEffects.Initialize();
            
            InitializeComponent();
        }

        /// <summary>
        /// Next(Count) returns an index from 0 to Count - 1; for 50 lines that is 0 to 49. With no
        /// lines the index is 0 and the lookup throws.
        /// </summary>
        private string GetAnswer()
        {
            Random random = new Random();
            int i=random.Next(Answers.Count);
            return Answers[i];
        }

        private List<string> answersValue;

        public List<string> Answers
        {
            get
            {
                if (answersValue == null)
                    LoadAnswers();

                return answersValue;
            }
        }

        /// <summary>
        /// Reads the whole resource line by line, keeping every line, including empty ones, as a
        /// separate entry.
        /// </summary>
        void LoadAnswers()
        {
            answersValue = new List<string>();

            StreamResourceInfo sri = Application.GetResourceStream(new Uri("przyslowia.txt", UriKind.Relative));
            using (StreamReader sr = new StreamReader(sri.Stream))
            {
                String line;

                // Read lines from the file until the end of 
                // the file is reached.
                while ((line = sr.ReadLine()) != null)
                {
                    answersValue.Add(line);
                }
            }
        }

        private void GenerujHaslo_Click(object sender, RoutedEventArgs e)
        {
            haslo.Text = GetAnswer();
            ProgressStoryboard.Begin();
        }

        private void ProgressStoryboard_Completed(object sender, EventArgs e)
        {
            // The sound must already be loaded by the SoundEffects.Initialize call in the
            // constructor.
            SoundEffects.end.Play();
            MessageBox.Show("", "Koniec czasu", MessageBoxButton.OK);
        }

        
    }
}
