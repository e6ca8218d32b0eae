/*
 * Gives typed, read-only access to entries in the application's Settings.Default by key name. Each
 * property reads its entry afresh on every access through one of four private helpers. Strings
 * come back as stored, integers go through Int32.Parse, floats are parsed with en-US rules, and
 * colours come from a comma-separated A,R,G,B list. CURRENTLCID alone reads nothing from settings.
 * The DirectGet methods reach keys that have no property, and HasKey tests whether a key exists
 * without throwing.
 */
using System;
using vfd.Properties;
using System.Globalization;
using System.Drawing;

namespace vfd.app.models
{
    class SettingService
    {
        public static string DEFAULTASSETS
        {
            get 
            {
                return _stringHelper("DefaultAssets");
            }
        }

        public static int DEFAULTLCID
        {
            get 
            {
                return _intHelper("DefaultLCID");
            }
            
        }

        public static int FORCELCID
        {
            get
            {
                return _intHelper("ForceLCID");
            }

        }

        /// <summary>
        /// Comes from the thread's current culture, not from settings, so it reflects whatever
        /// culture is in force at run time.
        /// </summary>
        public static int CURRENTLCID
        {
            get
            {
                return CultureInfo.CurrentCulture.LCID;
            }

        }
        

        public static string FIRSTPAGE 
        {
            get
            {
                return _stringHelper("FirstPage");
            }
        }

        public static string BUTTONTEXTALIGN
        {
            get
            {
                return _stringHelper("ButtonTextAlign");
            }
        }


        public static string BUTTONTEXTPADDING
        {
            get
            {
                return _stringHelper("ButtonTextPadding");
            }
        }

        public static Color BUTTONTEXTCOLOR
        {
            get
            {
                return _colorHelper("ButtonTextColor");
            }
        }

        public static Color ICONBUTTONTEXTCOLOR
        {
            get
            {
                
                return _colorHelper("ICONButtonTextColor");
            }
        }

        public static string DEFAULTANIMATIONPATH
        {
            get
            {
                return _stringHelper("DefaultAnimationPath");
            }
        }

        public static int BORDERWIDTH
        {
            get
            {
                return _intHelper("BorderWidth");
            }
        }

        public static Color BORDERCOLOR
        {
            get
            {
                return _colorHelper("BorderColor");
            }
        }

        public static int SPLASHTIME
        {
            get
            {
                return _intHelper("frm000_Splash_time");
            }
        }

        public static string PROGRAMVERSIN
        {
            get
            {
                return _stringHelper("frm000_Splash_verion");
            }
        }
         
        public static Color BACKGROUNDCOLOR 
        {
            get
            {
                return _colorHelper("BackgroundColor");
            }
        }

        public static string HELPFILENAME 
        {
            get
            {
                return _stringHelper("HelpFilename");
            }
        }

        public static string DirectGetString(string i_sID)
        {
            return _stringHelper(i_sID);
        }

        public static int DirectGetInt(string i_sID)
        {
            return _intHelper(i_sID);
        }

        public static float DirectGetFloat(string i_sID)
        {
            return _floatHelper(i_sID);
        }

        /// <summary>
        /// The value must hold at least four comma-separated integers in alpha, red, green, blue
        /// order, each from 0 to 255. For example, "255,0,128,255" gives an opaque colour with red
        /// 0, green 128 and blue 255. Fewer parts or a non-number throws.
        /// </summary>
        static Color _colorHelper(string i_sID)
        {
            Color colorResult = Color.Red;
            string[] sValues =  Settings.Default[i_sID].ToString().Split((",").ToCharArray());
            colorResult = Color.FromArgb(int.Parse(sValues[0]),int.Parse(sValues[1]),int.Parse(sValues[2]),int.Parse(sValues[3]));
            return colorResult;
            
        }
        

        public static bool HasKey(string i_sID)
        {
            bool bResult = false;
            try
            {
                // The settings indexer throws for an unknown name, so a successful read means the
                // key exists. A miss is written to the console and reported as false.
                object oValue = Settings.Default[i_sID];
                bResult = true;
            }
            catch (Exception e)
            {
                 Console.WriteLine("No sID - {0}",i_sID);
            }

            return bResult;
        }

        static string _stringHelper(string i_sID)
        {
            
            // An entry whose value is null becomes an exception naming the key, instead of failing
            // inside ToString.
            if(null==Settings.Default[i_sID])
                throw new Exception(string.Format("No Setting element called {0}",i_sID));
            return Settings.Default[i_sID].ToString();
        }

        static Int32 _intHelper(string i_sID)
        {
            // Parsed with the current culture; a value that is not a whole number throws.
            return Int32.Parse(Settings.Default[i_sID].ToString());
        }

        static float _floatHelper(string i_sID)
        {
            // Fixing the culture to en-US makes the decimal point a full stop, so "1.5" reads as
            // 1.5 even on a system whose own culture writes 1,5.
            return float.Parse(Settings.Default[i_sID].ToString(), CultureInfo.CreateSpecificCulture("en-US"));
        }
    }
}
