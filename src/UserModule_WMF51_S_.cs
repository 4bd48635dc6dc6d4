/*
 * Turns analog control values into text commands ending in a carriage return on
 * TO_DEVICE__DOLLAR__, and parses text replies from two string inputs into power pulses, analog
 * feedback and string feedback. LogosSplusInitialize creates every signal and registers the change
 * handlers, which then run on their own whenever an input changes. Each analog handler checks a
 * range and sends a command. The audio source and standby handlers send a first command and then
 * schedule a wait callback that sends a second one, reading the input again when it fires.
 * FROM_DEVICE__DOLLAR__ replies go through a first-match-wins chain of phrase tests, while
 * FROM_DEVICE_BUF__DOLLAR__ is checked section by section.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Amib.Threading;

namespace UserModule_WMF51_S_
{
    /// <summary>
    /// Module object for the S+ runtime. Every handler and wait callback wraps its body so that
    /// exceptions go to ObjectCatchHandler and ObjectFinallyHandler runs on every path.
    /// </summary>
    public class UserModuleClass_WMF51_S_ : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Inputs share one index space: the two string inputs take 0 and 1 and the five analog
        /// inputs take 2 to 6. LogosSplusInitialize files each input under these numbers.
        /// </summary>
        const uint FROM_DEVICE__DOLLAR____AnalogSerialInput__ = 0;
        const uint FROM_DEVICE_BUF__DOLLAR____AnalogSerialInput__ = 1;
        const uint VOL__AnalogSerialInput__ = 2;
        const uint OUTPUT_WINDOW__AnalogSerialInput__ = 3;
        const uint WINDOW_INPUT__AnalogSerialInput__ = 4;
        const uint AUDIO_SOURCE__AnalogSerialInput__ = 5;
        const uint STANDBY_DELAY__AnalogSerialInput__ = 6;
        /// <summary>
        /// Pulsed by both reply parsers when a power state is reported.
        /// </summary>
        const uint POWERON__DigitalOutput__ = 0;
        const uint POWEROFF__DigitalOutput__ = 1;
        /// <summary>
        /// Outputs share one index space too: the three string outputs take 0 to 2, the single
        /// analog outputs 3 to 7, and the four WINDOW_INPUT_FB elements 8 to 11.
        /// </summary>
        const uint TO_DEVICE__DOLLAR____AnalogSerialOutput__ = 0;
        const uint FW__AnalogSerialOutput__ = 1;
        const uint DEVICE_NAME__AnalogSerialOutput__ = 2;
        const uint VOL_FB__AnalogSerialOutput__ = 3;
        const uint OUT_SOURCE_FB__AnalogSerialOutput__ = 4;
        const uint AUDIO_OUT_MODE_FB__AnalogSerialOutput__ = 5;
        const uint AUDIO_SOURCE_FB__AnalogSerialOutput__ = 6;
        const uint STANDBY_DELAY_FB__AnalogSerialOutput__ = 7;
        const uint WINDOW_INPUT_FB__AnalogSerialOutput__ = 8;
        
        StringInput FROM_DEVICE__DOLLAR__;
        StringInput FROM_DEVICE_BUF__DOLLAR__;
        AnalogInput VOL;
        AnalogInput OUTPUT_WINDOW;
        /// <summary>
        /// No change handler is registered for this input, so changing it alone sends nothing. It
        /// is read only when OUTPUT_WINDOW changes, so it must already hold the wanted input number
        /// before then.
        /// </summary>
        AnalogInput WINDOW_INPUT;
        AnalogInput AUDIO_SOURCE;
        AnalogInput STANDBY_DELAY;
        DigitalOutput POWERON;
        DigitalOutput POWEROFF;
        StringOutput TO_DEVICE__DOLLAR__;
        StringOutput FW;
        StringOutput DEVICE_NAME;
        AnalogOutput VOL_FB;
        AnalogOutput OUT_SOURCE_FB;
        AnalogOutput AUDIO_OUT_MODE_FB;
        AnalogOutput AUDIO_SOURCE_FB;
        AnalogOutput STANDBY_DELAY_FB;
        /// <summary>
        /// Elements 1 to 4 are the ones created in LogosSplusInitialize. The FROM_DEVICE__DOLLAR__
        /// parser indexes this array directly with a window number read from a reply.
        /// </summary>
        InOutArray<AnalogOutput> WINDOW_INPUT_FB;
        /// <summary>
        /// Delegates handed to CreateWait by the audio source and standby handlers. They must be
        /// assigned in LogosSplusInitialize before any of those handlers runs.
        /// </summary>
        WaitFunction __SPLS_TMPVAR__WAITLABEL_0___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_1___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_2___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_3___Callback;
        SplusNVRAM _SplusNVRAM;
        
        
        /// <summary>
        /// Sends the volume command each time VOL changes.
        /// </summary>
        private object VOL_OnChange_0 (object __EventInfo__)
        {
            SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
            
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
                
                
                __context__.SourceCodeLine = 181;
                // The >= 0 test always holds for a ushort, so only values above 100 are dropped.
                // For example, 35 sends "VOL 35\r" and 101 sends nothing.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (VOL  .UshortValue >= 0) && (VOL  .UshortValue <= 100) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 183;
                    MakeString ( TO_DEVICE__DOLLAR__ , "VOL {0}\r", Functions.ItoA( VOL  .UshortValue ) ) ; 
                    } 
                
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__args__); }
            return this;
            
        }
        
    
    /// <summary>
    /// Routes an input to a multiview window, triggered only by changes on OUTPUT_WINDOW.
    /// </summary>
    private object OUTPUT_WINDOW_OnChange_1 (object __EventInfo__)
    {
        SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
        
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
            
            
            __context__.SourceCodeLine = 190;
            // Both values must lie in 1 to 4. For example, OUTPUT_WINDOW 2 with WINDOW_INPUT 3
            // sends "OUT 00 W 2 FR 3\r". If WINDOW_INPUT is 0 or above 4, the change on
            // OUTPUT_WINDOW is dropped.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (Functions.BoolToInt ( (OUTPUT_WINDOW  .UshortValue >= 1) && (OUTPUT_WINDOW  .UshortValue <= 4) ) == 1) && (Functions.BoolToInt ( (WINDOW_INPUT  .UshortValue >= 1) && (WINDOW_INPUT  .UshortValue <= 4) ) == 1) ))  ) ) 
                {
                __context__.SourceCodeLine = 192;
                MakeString ( TO_DEVICE__DOLLAR__ , "OUT 00 W {0} FR {1}\r", Functions.ItoA( OUTPUT_WINDOW  .UshortValue ) , Functions.ItoA( WINDOW_INPUT  .UshortValue ) ) ; 
                } 
            
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__args__); }
        return this;
        
    }
    
/// <summary>
/// Selects the audio source in two steps: a mode command now, then a source command from a wait
/// callback. Values 1 to 4 use mode 02, and 5 to 8 use mode 03 with a window number.
/// </summary>
private object AUDIO_SOURCE_OnChange_2 (object __EventInfo__)
{
    SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
        
        
        __context__.SourceCodeLine = 206;
        // Only the range 1 to 4 is tested here.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (Functions.BoolToInt ( (AUDIO_SOURCE  .UshortValue >= 1) && (AUDIO_SOURCE  .UshortValue <= 4) ) == 1) ))  ) ) 
            {
            __context__.SourceCodeLine = 208;
            MakeString ( TO_DEVICE__DOLLAR__ , "AUDIO MODE 02\r" ) ; 
            __context__.SourceCodeLine = 209;
            // The wait callback sends "AUDIO FR n" afterward, so the mode command always goes out
            // first.
            CreateWait ( "__SPLS_TMPVAR__WAITLABEL_0__" , 10 , __SPLS_TMPVAR__WAITLABEL_0___Callback ) ;
            } 
        
        else 
            {
            __context__.SourceCodeLine = 215;
            // Values 0 and above 8 match neither branch and send nothing. For the 5 to 8 range,
            // the reply parser adds 4 back to the window number, so AUDIO_SOURCE_FB uses the same
            // 1 to 8 numbering as this input.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (Functions.BoolToInt ( (AUDIO_SOURCE  .UshortValue >= 5) && (AUDIO_SOURCE  .UshortValue <= 8) ) == 1) ))  ) ) 
                {
                __context__.SourceCodeLine = 217;
                MakeString ( TO_DEVICE__DOLLAR__ , "AUDIO MODE 03\r" ) ; 
                __context__.SourceCodeLine = 218;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_1__" , 10 , __SPLS_TMPVAR__WAITLABEL_1___Callback ) ;
                }
            
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__args__); }
    return this;
    
}

/// <summary>
/// Second step for sources 1 to 4. It reads AUDIO_SOURCE when the wait fires, not when it was
/// scheduled, so a value changed during the wait is what gets sent. For example, 3 sends "AUDIO FR
/// 3\r".
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_0___CallbackFn( object stateInfo )
{
    try {
        Wait __d__ = (Wait)stateInfo;
        
        SplusExecutionContext __context__ = SplusThreadStartCode(__d__);
        // Takes this wait off the module's list of pending waits before the command is built.
        __d__.RemoveFromList();
        
        
        __context__.SourceCodeLine = 211;
        MakeString ( TO_DEVICE__DOLLAR__ , "AUDIO FR {0}\r", Functions.ItoA( AUDIO_SOURCE  .UshortValue ) ) ; 
        
        
        } 
    catch ( System.Exception __e__ )
         { ObjectCatchHandler(__e__); }
     finally 
        { ObjectFinallyHandler() ;}
}

/// <summary>
/// This is the mode 03 follow-up. It sends the window number, the 5 to 8 value less 4, for example
/// 6 sends "AUDIO FR 2\r".
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_1___CallbackFn( object stateInfo )
{
    // Like the mode 02 follow-up, this reads AUDIO_SOURCE only when the wait fires.
    try {
        Wait __d__ = (Wait)stateInfo;
        
        SplusExecutionContext __context__ = SplusThreadStartCode(__d__);
        __d__.RemoveFromList();
        
        
        __context__.SourceCodeLine = 220;
        MakeString ( TO_DEVICE__DOLLAR__ , "AUDIO FR {0}\r", Functions.ItoA( AUDIO_SOURCE  .UshortValue - 4 ) ) ; 
        
        
        } 
    catch ( System.Exception __e__ )
         { ObjectCatchHandler(__e__); }
     finally 
        { ObjectFinallyHandler() ;}
}


/// <summary>
/// Sets standby in two steps. Values 1 to 30 send "STBYON\r" followed by the delay, 0 sends
/// "STBYOFF\r" followed by a zero delay, and 31 or more sends nothing.
/// </summary>
private object STANDBY_DELAY_OnChange_3 (object __EventInfo__)
{
    SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
        
        
        __context__.SourceCodeLine = 227;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (STANDBY_DELAY  .UshortValue >= 1) && (STANDBY_DELAY  .UshortValue <= 30) ))  ) ) 
            {
            __context__.SourceCodeLine = 229;
            MakeString ( TO_DEVICE__DOLLAR__ , "STBYON\r" ) ; 
            __context__.SourceCodeLine = 230;
            // The delay value is sent later by the wait callback, after the enable command.
            CreateWait ( "__SPLS_TMPVAR__WAITLABEL_2__" , 10 , __SPLS_TMPVAR__WAITLABEL_2___Callback ) ;
            } 
        
        else 
            {
            __context__.SourceCodeLine = 235;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( STANDBY_DELAY  .UshortValue == 0 ))  ) ) 
                {
                __context__.SourceCodeLine = 237;
                MakeString ( TO_DEVICE__DOLLAR__ , "STBYOFF\r" ) ; 
                __context__.SourceCodeLine = 238;
                // The disable path has its own wait, whose callback always sends a delay of 0.
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_3__" , 10 , __SPLS_TMPVAR__WAITLABEL_3___Callback ) ;
                }
            
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__args__); }
    return this;
    
}

/// <summary>
/// Sends the current STANDBY_DELAY, read when the wait fires. For example, 15 sends "STBDLY 15\r".
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_2___CallbackFn( object stateInfo )
{
    try {
        Wait __d__ = (Wait)stateInfo;
        
        SplusExecutionContext __context__ = SplusThreadStartCode(__d__);
        __d__.RemoveFromList();
        
        
        __context__.SourceCodeLine = 232;
        MakeString ( TO_DEVICE__DOLLAR__ , "STBDLY {0}\r", Functions.ItoA( STANDBY_DELAY  .UshortValue ) ) ; 
        
        
        } 
    catch ( System.Exception __e__ )
         { ObjectCatchHandler(__e__); }
     finally 
        { ObjectFinallyHandler() ;}
}

/// <summary>
/// Sends a fixed delay of 0, whatever STANDBY_DELAY holds by the time the wait fires.
/// </summary>
public void __SPLS_TMPVAR__WAITLABEL_3___CallbackFn( object stateInfo )
{
    try {
        Wait __d__ = (Wait)stateInfo;
        
        SplusExecutionContext __context__ = SplusThreadStartCode(__d__);
        __d__.RemoveFromList();
        
        
        __context__.SourceCodeLine = 240;
        MakeString ( TO_DEVICE__DOLLAR__ , "STBDLY 0\r" ) ; 
        
        
        } 
    catch ( System.Exception __e__ )
         { ObjectCatchHandler(__e__); }
     finally 
        { ObjectFinallyHandler() ;}
}


/// <summary>
/// Parses one reply from FROM_DEVICE__DOLLAR__. It acts only on replies containing "[SUCCESS]" and
/// updates at most one kind of feedback per reply.
/// </summary>
private object FROM_DEVICE__DOLLAR___OnChange_4 (object __EventInfo__)
{
    SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
        CrestronString __SPLS_TMPSTR1__;
        // Scratch string that receives the text Remove cuts off, which is then discarded.
        __SPLS_TMPSTR1__  = new CrestronString(CrestronStringEncoding.eEncodingASCII, 50, this);
        CrestronString __SPLS_TMPSTR2__;
        // Holds a copy of the reply. Its 500-character capacity is above the input's 100, so a
        // whole reply fits.
        __SPLS_TMPSTR2__  = new CrestronString(CrestronStringEncoding.eEncodingASCII, 500, this);
        
        
        // Window number read from a reply, used to pick the WINDOW_INPUT_FB element.
        ushort WINDOW_NUMBER = 0;
        
        
        __context__.SourceCodeLine = 253;
        // Replies without "[SUCCESS]" are ignored entirely.
        if ( Functions.TestForTrue  ( ( Functions.Find( "[SUCCESS]" , FROM_DEVICE__DOLLAR__ ))  ) ) 
            {
            __context__.SourceCodeLine = 255;
            // The Remove calls below consume this copy, so the input itself stays unchanged.
            __SPLS_TMPSTR2__  .UpdateValue ( FROM_DEVICE__DOLLAR__  ) ; 
            __context__.SourceCodeLine = 257;
            // The tests form one else-if chain in which the first phrase found wins. Moving a test
            // changes which branch handles a reply that contains several of these phrases.
            if ( Functions.TestForTrue  ( ( Functions.Find( "system power ON" , __SPLS_TMPSTR2__ ))  ) ) 
                {
                __context__.SourceCodeLine = 259;
                Functions.Pulse ( 10, POWERON ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 261;
                if ( Functions.TestForTrue  ( ( Functions.Find( "system power OFF" , __SPLS_TMPSTR2__ ))  ) ) 
                    {
                    __context__.SourceCodeLine = 263;
                    Functions.Pulse ( 10, POWEROFF ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 266;
                    if ( Functions.TestForTrue  ( ( Functions.Find( "volume level" , __SPLS_TMPSTR2__ ))  ) ) 
                        {
                        __context__.SourceCodeLine = 268;
                        // Remove returns the text up to and including the phrase and leaves only
                        // the rest in TMPSTR2, so the volume digits now come first.
                        __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( "volume level to " , __SPLS_TMPSTR2__ )  ) ; 
                        __context__.SourceCodeLine = 269;
                        // Atoi reads the first number in what is left. For example, "volume level
                        // to 35" followed by CRLF leaves "35" plus CRLF, and VOL_FB becomes 35.
                        VOL_FB . Value = (ushort) ( Functions.Atoi( __SPLS_TMPSTR2__ ) ) ; 
                        __context__.SourceCodeLine = 270;
                        // Cuts the copy through the line end. The removed text goes to the scratch
                        // string.
                        __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( "\r\n" , __SPLS_TMPSTR2__ )  ) ; 
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 274;
                        if ( Functions.TestForTrue  ( ( Functions.Find( "STBDLY To" , __SPLS_TMPSTR2__ ))  ) ) 
                            {
                            __context__.SourceCodeLine = 276;
                            // Same pattern as volume: the text through "STBDLY To " is cut off, so
                            // Atoi then reads the delay value.
                            __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( "STBDLY To " , __SPLS_TMPSTR2__ )  ) ; 
                            __context__.SourceCodeLine = 277;
                            STANDBY_DELAY_FB . Value = (ushort) ( Functions.Atoi( __SPLS_TMPSTR2__ ) ) ; 
                            __context__.SourceCodeLine = 278;
                            __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( "\r\n" , __SPLS_TMPSTR2__ )  ) ; 
                            }
                        
                        else 
                            {
                            __context__.SourceCodeLine = 280;
                            // Either phrase reports standby as off, which is published as a delay
                            // of 0, the same value the STANDBY_DELAY handler uses to switch
                            // standby off.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( Functions.Find( "STBYOFF" , __SPLS_TMPSTR2__ ) ) || Functions.TestForTrue( Functions.Find( "No Signal Standby To OFF" , __SPLS_TMPSTR2__ ) ) ))  ) ) 
                                {
                                __context__.SourceCodeLine = 282;
                                STANDBY_DELAY_FB . Value = 0 ; 
                                }
                            
                            else 
                                {
                                __context__.SourceCodeLine = 286;
                                // Maps the audio output mode to 1 for analogue and HDMI, 2 for
                                // analogue only and 3 for HDMI only. If none of these phrases is
                                // present, AUDIO_OUT_MODE_FB keeps its previous value.
                                if ( Functions.TestForTrue  ( ( Functions.Find( "output audio to" , __SPLS_TMPSTR2__ ))  ) ) 
                                    {
                                    __context__.SourceCodeLine = 288;
                                    if ( Functions.TestForTrue  ( ( Functions.Find( "Analogue and HDMI" , __SPLS_TMPSTR2__ ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 290;
                                        AUDIO_OUT_MODE_FB . Value = 1 ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 292;
                                        if ( Functions.TestForTrue  ( ( Functions.Find( "Analogue only" , __SPLS_TMPSTR2__ ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 294;
                                            AUDIO_OUT_MODE_FB . Value = 2 ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 296;
                                            if ( Functions.TestForTrue  ( ( Functions.Find( "HDMI only" , __SPLS_TMPSTR2__ ))  ) ) 
                                                {
                                                __context__.SourceCodeLine = 298;
                                                AUDIO_OUT_MODE_FB . Value = 3 ; 
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 303;
                                    if ( Functions.TestForTrue  ( ( Functions.Find( "Output 01 from Input" , __SPLS_TMPSTR2__ ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 305;
                                        // Cuts through the first " Input", so Atoi reads the input
                                        // number that follows and publishes it on OUT_SOURCE_FB.
                                        __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( " Input" , __SPLS_TMPSTR2__ )  ) ; 
                                        __context__.SourceCodeLine = 306;
                                        OUT_SOURCE_FB . Value = (ushort) ( Functions.Atoi( __SPLS_TMPSTR2__ ) ) ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 310;
                                        if ( Functions.TestForTrue  ( ( Functions.Find( "Output 00 Multiview Window" , __SPLS_TMPSTR2__ ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 312;
                                            // Cutting through "Multiview Window " puts the window
                                            // number first, and Atoi takes that number.
                                            __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( "Multiview Window " , __SPLS_TMPSTR2__ )  ) ; 
                                            __context__.SourceCodeLine = 313;
                                            WINDOW_NUMBER = (ushort) ( Functions.Atoi( __SPLS_TMPSTR2__ ) ) ; 
                                            __context__.SourceCodeLine = 314;
                                            // A second cut through "From Input " puts the input
                                            // number first. For example, "Window 2 From Input 3"
                                            // sets WINDOW_INPUT_FB[2] to 3.
                                            __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( "From Input " , __SPLS_TMPSTR2__ )  ) ; 
                                            __context__.SourceCodeLine = 315;
                                            // The index comes straight from the reply. Only 1 to 4
                                            // match elements created in LogosSplusInitialize.
                                            WINDOW_INPUT_FB[ WINDOW_NUMBER ].Value = (ushort) ( Functions.Atoi( __SPLS_TMPSTR2__ ) ) ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 319;
                                            if ( Functions.TestForTrue  ( ( Functions.Find( "output audio from input" , __SPLS_TMPSTR2__ ))  ) ) 
                                                {
                                                __context__.SourceCodeLine = 321;
                                                // The text is cut through the lowercase " input",
                                                // and the number after it is published as is,
                                                // covering sources 1 to 4.
                                                __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( " input" , __SPLS_TMPSTR2__ )  ) ; 
                                                __context__.SourceCodeLine = 322;
                                                AUDIO_SOURCE_FB . Value = (ushort) ( Functions.Atoi( __SPLS_TMPSTR2__ ) ) ; 
                                                }
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 324;
                                                if ( Functions.TestForTrue  ( ( Functions.Find( "output audio from Window" , __SPLS_TMPSTR2__ ))  ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 326;
                                                    __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( " Window" , __SPLS_TMPSTR2__ )  ) ; 
                                                    __context__.SourceCodeLine = 327;
                                                    // Adds 4 to the window number so that
                                                    // AUDIO_SOURCE_FB matches the 5 to 8 range of
                                                    // AUDIO_SOURCE. For example, window 2 gives 6.
                                                    AUDIO_SOURCE_FB . Value = (ushort) ( (Functions.Atoi( __SPLS_TMPSTR2__ ) + 4) ) ; 
                                                    }
                                                
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
            
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__args__); }
    return this;
    
}

/// <summary>
/// Parses a block from FROM_DEVICE_BUF__DOLLAR__. There is no "[SUCCESS]" gate, and the power,
/// control, output and status sections are each tested separately, so one block can update several
/// outputs.
/// </summary>
private object FROM_DEVICE_BUF__DOLLAR___OnChange_5 (object __EventInfo__)
{
    SignalEventArgs __args__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__args__);
        CrestronString __SPLS_TMPSTR1__;
        __SPLS_TMPSTR1__  = new CrestronString(CrestronStringEncoding.eEncodingASCII, 50, this);
        CrestronString __SPLS_TMPSTR2__;
        __SPLS_TMPSTR2__  = new CrestronString(CrestronStringEncoding.eEncodingASCII, 150, this);
        
        
        __context__.SourceCodeLine = 339;
        // ON is tested before OFF, so a block holding both pulses only POWERON.
        if ( Functions.TestForTrue  ( ( Functions.Find( "Power" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
            {
            __context__.SourceCodeLine = 341;
            if ( Functions.TestForTrue  ( ( Functions.Find( "\r\nON" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
                {
                __context__.SourceCodeLine = 342;
                Functions.Pulse ( 10, POWERON ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 344;
                if ( Functions.TestForTrue  ( ( Functions.Find( "\r\nOFF" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
                    {
                    __context__.SourceCodeLine = 345;
                    Functions.Pulse ( 10, POWEROFF ) ; 
                    }
                
                }
            
            }
        
        __context__.SourceCodeLine = 348;
        // This section runs before the output and status sections. Its Remove takes text out of
        // the input itself, so the later Find calls see only what remains.
        if ( Functions.TestForTrue  ( ( Functions.Find( "Control Info" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
            {
            __context__.SourceCodeLine = 350;
            // TMPSTR2 receives the input text up to and including " Control".
            __SPLS_TMPSTR2__  .UpdateValue ( Functions.Remove ( " Control" , FROM_DEVICE_BUF__DOLLAR__ )  ) ; 
            __context__.SourceCodeLine = 351;
            // Source and destination are the same string. Remove runs first, then UpdateValue
            // overwrites the remainder with the returned part, so TMPSTR2 ends up holding the text
            // through its first " C".
            __SPLS_TMPSTR2__  .UpdateValue ( Functions.Remove ( " C" , __SPLS_TMPSTR2__ )  ) ; 
            __context__.SourceCodeLine = 352;
            // Drops the last two characters, which are the " C" matched just before.
            __SPLS_TMPSTR2__  .UpdateValue ( Functions.Left ( __SPLS_TMPSTR2__ , Functions.Length( __SPLS_TMPSTR2__ ) - 2 )  ) ; 
            __context__.SourceCodeLine = 353;
            // Remove is called with the ReverseFind position of the last space. The scratch string
            // takes what Remove returns, and TMPSTR2 keeps what Remove leaves, which is then
            // published as DEVICE_NAME.
            __SPLS_TMPSTR1__  .UpdateValue ( Functions.Remove ( Functions.ReverseFind ( " " , __SPLS_TMPSTR2__ ) , __SPLS_TMPSTR2__ )  ) ; 
            __context__.SourceCodeLine = 354;
            DEVICE_NAME  .UpdateValue ( __SPLS_TMPSTR2__  ) ; 
            }
        
        __context__.SourceCodeLine = 357;
        if ( Functions.TestForTrue  ( ( Functions.Find( "Output Info" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
            {
            __context__.SourceCodeLine = 359;
            if ( Functions.TestForTrue  ( ( Functions.Find( "FW Version:" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
                {
                __context__.SourceCodeLine = 361;
                // Cuts the input through "FW Version:". The value put into TMPSTR2 here is
                // replaced on the next step.
                __SPLS_TMPSTR2__  .UpdateValue ( Functions.Remove ( "FW Version:" , FROM_DEVICE_BUF__DOLLAR__ )  ) ; 
                __context__.SourceCodeLine = 362;
                // TMPSTR2 now holds the version text up to and including the next carriage return.
                __SPLS_TMPSTR2__  .UpdateValue ( Functions.Remove ( "\r" , FROM_DEVICE_BUF__DOLLAR__ )  ) ; 
                __context__.SourceCodeLine = 363;
                // Drops that trailing carriage return. For example, text V followed by "\r"
                // publishes V.
                FW  .UpdateValue ( Functions.Left ( __SPLS_TMPSTR2__ , Functions.Length( __SPLS_TMPSTR2__ ) - 1 )  ) ; 
                }
            
            }
        
        __context__.SourceCodeLine = 368;
        if ( Functions.TestForTrue  ( ( Functions.Find( "Status Info" , FROM_DEVICE_BUF__DOLLAR__ ))  ) ) 
            {
            __context__.SourceCodeLine = 370;
            // Cuts the input through " AudVol", so Atoi on the input then reads the volume that
            // follows.
            __SPLS_TMPSTR2__  .UpdateValue ( Functions.Remove ( " AudVol" , FROM_DEVICE_BUF__DOLLAR__ )  ) ; 
            __context__.SourceCodeLine = 371;
            VOL_FB . Value = (ushort) ( Functions.Atoi( FROM_DEVICE_BUF__DOLLAR__ ) ) ; 
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__args__); }
    return this;
    
}

/// <summary>
/// Builds every signal and keys each one by its index constant, creates the wait delegates,
/// registers the change handlers and attaches the NVRAM structure.
/// </summary>
public override void LogosSplusInitialize()
{
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    POWERON = new DigitalOutput( POWERON__DigitalOutput__, this );
    m_DigitalOutputList.Add( POWERON__DigitalOutput__, POWERON );
    
    POWEROFF = new DigitalOutput( POWEROFF__DigitalOutput__, this );
    m_DigitalOutputList.Add( POWEROFF__DigitalOutput__, POWEROFF );
    
    VOL = new AnalogInput( VOL__AnalogSerialInput__, this );
    m_AnalogInputList.Add( VOL__AnalogSerialInput__, VOL );
    
    OUTPUT_WINDOW = new AnalogInput( OUTPUT_WINDOW__AnalogSerialInput__, this );
    m_AnalogInputList.Add( OUTPUT_WINDOW__AnalogSerialInput__, OUTPUT_WINDOW );
    
    WINDOW_INPUT = new AnalogInput( WINDOW_INPUT__AnalogSerialInput__, this );
    m_AnalogInputList.Add( WINDOW_INPUT__AnalogSerialInput__, WINDOW_INPUT );
    
    AUDIO_SOURCE = new AnalogInput( AUDIO_SOURCE__AnalogSerialInput__, this );
    m_AnalogInputList.Add( AUDIO_SOURCE__AnalogSerialInput__, AUDIO_SOURCE );
    
    STANDBY_DELAY = new AnalogInput( STANDBY_DELAY__AnalogSerialInput__, this );
    m_AnalogInputList.Add( STANDBY_DELAY__AnalogSerialInput__, STANDBY_DELAY );
    
    VOL_FB = new AnalogOutput( VOL_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( VOL_FB__AnalogSerialOutput__, VOL_FB );
    
    OUT_SOURCE_FB = new AnalogOutput( OUT_SOURCE_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( OUT_SOURCE_FB__AnalogSerialOutput__, OUT_SOURCE_FB );
    
    AUDIO_OUT_MODE_FB = new AnalogOutput( AUDIO_OUT_MODE_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( AUDIO_OUT_MODE_FB__AnalogSerialOutput__, AUDIO_OUT_MODE_FB );
    
    AUDIO_SOURCE_FB = new AnalogOutput( AUDIO_SOURCE_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( AUDIO_SOURCE_FB__AnalogSerialOutput__, AUDIO_SOURCE_FB );
    
    STANDBY_DELAY_FB = new AnalogOutput( STANDBY_DELAY_FB__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( STANDBY_DELAY_FB__AnalogSerialOutput__, STANDBY_DELAY_FB );
    
    // Four-element array filled in slots 1 to 4. Slot i+1 gets output index 8+i, so the loop
    // assigns indices 8 to 11.
    WINDOW_INPUT_FB = new InOutArray<AnalogOutput>( 4, this );
    for( uint i = 0; i < 4; i++ )
    {
        WINDOW_INPUT_FB[i+1] = new AnalogOutput( WINDOW_INPUT_FB__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( WINDOW_INPUT_FB__AnalogSerialOutput__ + i, WINDOW_INPUT_FB[i+1] );
    }
    
    // The two string inputs accept at most 100 and 500 characters, respectively.
    FROM_DEVICE__DOLLAR__ = new StringInput( FROM_DEVICE__DOLLAR____AnalogSerialInput__, 100, this );
    m_StringInputList.Add( FROM_DEVICE__DOLLAR____AnalogSerialInput__, FROM_DEVICE__DOLLAR__ );
    
    FROM_DEVICE_BUF__DOLLAR__ = new StringInput( FROM_DEVICE_BUF__DOLLAR____AnalogSerialInput__, 500, this );
    m_StringInputList.Add( FROM_DEVICE_BUF__DOLLAR____AnalogSerialInput__, FROM_DEVICE_BUF__DOLLAR__ );
    
    TO_DEVICE__DOLLAR__ = new StringOutput( TO_DEVICE__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( TO_DEVICE__DOLLAR____AnalogSerialOutput__, TO_DEVICE__DOLLAR__ );
    
    FW = new StringOutput( FW__AnalogSerialOutput__, this );
    m_StringOutputList.Add( FW__AnalogSerialOutput__, FW );
    
    DEVICE_NAME = new StringOutput( DEVICE_NAME__AnalogSerialOutput__, this );
    m_StringOutputList.Add( DEVICE_NAME__AnalogSerialOutput__, DEVICE_NAME );
    
    // Created before the handlers are registered, because those handlers pass these delegates to
    // CreateWait.
    __SPLS_TMPVAR__WAITLABEL_0___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_0___CallbackFn );
    
    __SPLS_TMPVAR__WAITLABEL_1___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_1___CallbackFn );
    
    __SPLS_TMPVAR__WAITLABEL_2___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_2___CallbackFn );
    
    __SPLS_TMPVAR__WAITLABEL_3___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_3___CallbackFn );
    
    
    // Only four analog inputs get handlers. WINDOW_INPUT is left out, so its value is picked up
    // only when OUTPUT_WINDOW changes.
    VOL.OnAnalogChange.Add( new InputChangeHandlerWrapper( VOL_OnChange_0, true ) );
    OUTPUT_WINDOW.OnAnalogChange.Add( new InputChangeHandlerWrapper( OUTPUT_WINDOW_OnChange_1, true ) );
    AUDIO_SOURCE.OnAnalogChange.Add( new InputChangeHandlerWrapper( AUDIO_SOURCE_OnChange_2, true ) );
    STANDBY_DELAY.OnAnalogChange.Add( new InputChangeHandlerWrapper( STANDBY_DELAY_OnChange_3, true ) );
    FROM_DEVICE__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( FROM_DEVICE__DOLLAR___OnChange_4, true ) );
    FROM_DEVICE_BUF__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( FROM_DEVICE_BUF__DOLLAR___OnChange_5, true ) );
    
    // The NVRAM structure declares no fields, so nothing is kept in non-volatile memory.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

/// <summary>
/// No extra setup runs at this stage.
/// </summary>
public override void LogosSimplSharpInitialize()
{
    
    
}

/// <summary>
/// Passes the instance name, reference ID and string encoding to the base class. All signals are
/// created later, in LogosSplusInitialize.
/// </summary>
public UserModuleClass_WMF51_S_ ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base(InstanceName, ReferenceID, nEncodingType) {}




/// <summary>
/// Returns 1 for null and 0 otherwise, giving an integer truth value instead of a bool.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
/// <summary>
/// Non-volatile storage structure with no members, handed to the runtime as NVRAM.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
}

/// <summary>
/// Event wrapper whose Reset, Set and Wait return 1 or 0 instead of the base bool results. The
/// "new" keyword hides the base members rather than overriding them.
/// </summary>
public class __CEvent__ : CEvent
{
    public __CEvent__() {}
    public new void Close()
    {
        base.Close();
    }
    
    public new int Reset()
    {
        return base.Reset() ? 1 : 0;
    }
    
    public new int Set()
    {
        return base.Set() ? 1 : 0;
    }
    
    public new int Wait( int timeOutInMs )
    {
        return base.Wait( timeOutInMs ) ? 1 : 0;
    }
    
}

/// <summary>
/// Mutex wrapper that follows the same pattern: WaitForMutex returns 1 or 0, and Close and
/// ReleaseMutex pass straight through to the base.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() {}
    public new void Close()
    {
        base.Close();
    }
    
    public new void ReleaseMutex()
    {
        base.ReleaseMutex();
    }
    
    public new int WaitForMutex()
    {
        return base.WaitForMutex() ? 1 : 0;
    }
    
}

}
}
