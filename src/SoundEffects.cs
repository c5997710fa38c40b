/*
 * Loads end.wav into an XNA SoundEffect and keeps the XNA dispatcher pumped on every rendered
 * frame, which XNA audio needs when it is played from a Silverlight app.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.Windows.Resources;
using System.Windows;
using System.Windows.Media;
namespace Kalambury
{
    public class SoundEffects
    {
        public static SoundEffect end { get; private set; }
       
        public static void Initialize()
        {
            
            StreamResourceInfo sri = Application.GetResourceStream(new Uri("Sounds/end.wav", UriKind.Relative));
            using (sri.Stream)
            {
                end = SoundEffect.FromStream(sri.Stream);
            }
            CompositionTarget.Rendering += (sender, e) =>
            {
                FrameworkDispatcher.Update();
            };
            // This immediate update lets playback work before the first frame is rendered.
            FrameworkDispatcher.Update();
        }


        
            }

    }
