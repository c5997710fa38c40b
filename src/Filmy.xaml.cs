/*
 * Shows a random entry from the bundled filmy.txt list in the haslo text block and starts a
 * countdown storyboard; when the storyboard completes, the shared end sound plays and a message
 * box appears. The list is read from the resource only once per page instance, on the first access
 * to Answers.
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
    public partial class Filmy : PhoneApplicationPage
    {
        // Konstruktor
        public Filmy()
        {
            SoundEffects.Initialize();
            
            InitializeComponent();
        }

        /// <summary>
        /// Picks a uniformly random index in [0, Count); with 120 lines, Next(120) yields 0 to 119.
        /// An empty file gives Next(0) = 0, and the indexer then throws.
        /// </summary>
        private string GetAnswer()
        {
            Random random = new Random();
            int i = random.Next(Answers.Count);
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
        /// Each line of the file becomes one entry, blank lines included.
        /// </summary>
        void LoadAnswers()
        {
            answersValue = new List<string>();

            StreamResourceInfo sri = Application.GetResourceStream(new Uri("filmy.txt", UriKind.Relative));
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
            // Calling Begin on a storyboard that is already running restarts it, so each click
            // resets the countdown.
            ProgressStoryboard.Begin();
        }

        private void ProgressStoryboard_Completed(object sender, EventArgs e)
        {
            SoundEffects.end.Play();
            MessageBox.Show("", "Koniec czasu", MessageBoxButton.OK);
        }

        
    }
}
