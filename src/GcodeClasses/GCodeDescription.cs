/*
 * Maps one word of G-code text to a human-readable help string by exact string match. The single
 * static method switches on the word, builds the text by putting the word in front of a fixed
 * description, and returns it. Words it does not know get a "not supported" message instead. No
 * state is kept between calls, so calls can come in any order from any caller. Several
 * descriptions contain embedded newlines, so a caller displaying them needs room for more than one
 * line.
 */
using System.Linq;
using System.Windows.Forms;


namespace Repetrel.GcodeClasses
{
    /// <summary>
    /// Holds only the static lookup below. It has no fields or instance members, so an instance
    /// offers nothing beyond the static call.
    /// </summary>
    public class GCodeDescription
    {
        /// <summary>
        /// Returns the description for one exact token. The input must be the code word alone, with
        /// no arguments, spaces or comment: "G1" matches, while "G1 X10", " G1" or "G01" all fall
        /// to the default branch. Matching is ordinal and case-sensitive, so "g1" is also
        /// unsupported. A null argument matches no case label and returns "CODE NOT SUPPORTED "
        /// with nothing after it, because concatenating null adds an empty string.
        /// </summary>
        public static string getDecriptionFromString(string HoveredWord)
        {
            // Every branch of the switch assigns this variable, including default, so this initial
            // value is never what the method returns.
            string DescriptionText = "";


            // A switch on a string compares the whole value against each label, so case order does
            // not change the result. Each label must be unique, and a duplicate is a compile
            // error. New codes can go anywhere, but keeping them grouped by letter and number
            // keeps the list easy to scan.
            switch (HoveredWord)
            {
                // H0 is the only H code that does not name a numbered offset; its text carries a
                // warning instead. The result is "H0  Sets Home position for ZAxis offset", then a
                // newline and the caution line.
                case "H0":
                    DescriptionText = HoveredWord + "  Sets Home position for ZAxis offset\n" +
                        "Use great caution when using this!!";
                    break;
                // H1 through H19 share one pattern: the token, two spaces, then text naming offset
                // N and the matching M660 HN form. For "H1" the first line reads "H1  Use ZAxis
                // offset 1 as defined by M660 H1 Zxx.xxx Code", and two more lines follow after
                // the embedded newlines.
                case "H1":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 1 as defined by M660 H1 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                        "So tip of tool will be at the actual Z height requested";
                    break;
                // The number inside each literal is typed by hand and not built from HoveredWord.
                // When editing the wording, keep the digits in the text equal to the case label.
                case "H2":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 2 as defined by M660 H2 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H3":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 3 as defined by M660 H3 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H4":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 4 as defined by M660 H4 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H5":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 5 as defined by M660 H5 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H6":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 6 as defined by M660 H6 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H7":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 7 as defined by M660 H7 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H8":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 8 as defined by M660 H8 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H9":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 9 as defined by M660 H9 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                // Two-digit labels such as H10 are matched whole. "H10" never lands in the "H1"
                // case, because the comparison covers the entire string and not a prefix.
                case "H10":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 10 as defined by M660 H10 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H11":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 11 as defined by M660 H11 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H12":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 12 as defined by M660 H12 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H13":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 13 as defined by M660 H13 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H14":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 14 as defined by M660 H14 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H15":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 15 as defined by M660 H15 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H16":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 16 as defined by M660 H16 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H17":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 17 as defined by M660 H17 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                case "H18":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 18 as defined by M660 H18 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;
                // H19 is the highest offset listed. A token such as "H20" has no label and returns
                // "CODE NOT SUPPORTED H20".
                case "H19":
                    DescriptionText = HoveredWord + "  Use ZAxis offset 19 as defined by M660 H19 Zxx.xxx Code\n will be added to actual Z move requested\n" +
                      "So tip of tool will be at the actual Z height requested";
                    break;



                // T0 through T8 describe heads counted from the left side of the yoke, with T0 as
                // the first. The ordinal word in each text is therefore one more than the digit:
                // T4 is the fifth head.
                case "T0":
                    DescriptionText = HoveredWord + "  Sets the first head on the left side of yoke as current default head";
                    break;
                case "T1":
                    DescriptionText = HoveredWord + "  Sets the second head from left side of yoke as current default head";
                    break;
                case "T2":
                    DescriptionText = HoveredWord + "  Sets the third head from left side of yoke as current default head";
                    break;
                case "T3":
                    DescriptionText = HoveredWord + "  Sets the fourth head from left side of yoke as current default head";
                    break;
                case "T4":
                    DescriptionText = HoveredWord + "  Sets the fifth head from left side of yoke as current default head";
                    break;
                case "T5":
                    DescriptionText = HoveredWord + "  Sets the sixth head from left side of yoke as current default head";
                    break;
                case "T6":
                    DescriptionText = HoveredWord + "  Sets the seventh head from left side of yoke as current default head";
                    break;
                case "T7":
                    DescriptionText = HoveredWord + "  Sets the eighth head from left side of yoke as current default head";
                    break;
                // T8 closes the single-digit head run; the next label in this part of the list is
                // T10.
                case "T8":
                    DescriptionText = HoveredWord + "  Sets the ninth head from left side of yoke as current default head";
                    break;



                // T10 through T16 form a second group for yoke 1. T10 selects all heads on it, and
                // T11 onward each pick one head whose number is the second digit, so T13 is head 3
                // from the left.
                case "T10":
                    DescriptionText = HoveredWord + "  Selects ALL HEADS on YOKE 1 as current default head";
                    break;
                case "T11":
                    DescriptionText = HoveredWord + "  Selects HEAD 1 (from left side) on YOKE 1 as current default head";
                    break;
                case "T12":
                    DescriptionText = HoveredWord + "  Selects HEAD 2 (from left side) on YOKE 1 as current default head";
                    break;
                case "T13":
                    DescriptionText = HoveredWord + "  Selects HEAD 3 (from left side) on YOKE 1 as current default head";
                    break;
                case "T14":
                    DescriptionText = HoveredWord + "  Selects HEAD 4 (from left side) on YOKE 1 as current default head";
                    break;
                case "T15":
                    DescriptionText = HoveredWord + "  Selects HEAD 5 (from left side) on YOKE 1 as current default head";
                    break;
                case "T16":
                    DescriptionText = HoveredWord + "  Selects HEAD 6 (from left side) on YOKE 1 as current default head";
                    break;


                // T91, T26 and T41 sit after T16, out of numeric order. Because the switch matches
                // whole values, their placement has no effect. A shorter token such as "T2"
                // matches only its own label and never T26.
                case "T91":
                    DescriptionText = HoveredWord + "  Selects HOTBED Controller as cutarget for this command";
                    break;
                // The spindle and laser selections are separate tool numbers, not positions in the
                // T0 to T16 head runs above.
                case "T26":
                    DescriptionText = HoveredWord + "  Selects 3phase Spindle tool as Default head";
                    break;
                case "T41":
                    DescriptionText = HoveredWord + "  Selects CO2 Laser as Default head";
                    break;




                // G-codes start here. G0 gives a one-line text: "G0  Move Rapid to XYZ location".
                case "G0":
                    DescriptionText = HoveredWord + "  Move Rapid to XYZ location";
                    break;
                // The G1 text spans two lines. The second line, after the embedded newline, states
                // that a missing F argument reuses the last feed rate.
                case "G1":
                    DescriptionText = HoveredWord + "  at controlled feed rate  Farg" +
                        "\nIf no Farg is declared it will use the Last Farg for default";
                    break;
                case "G2":
                    DescriptionText = HoveredWord + "  Arc move CW  arc center is defined as I and J, XY designated final position at end of move" +
                                                "\nIf Z is defined and it will be the final target z" +
                        "\nIf S is defined it will be the number of line segments that make up the arc" +
                        "\nIf P is defined it will specify the pitch of the circular interpolation for cutting threads"
                    ;

                    break;
                // G3 has the same text as G2 with CCW in place of CW, so a wording change to one
                // should normally be mirrored in the other.
                case "G3":
                    DescriptionText = HoveredWord + "  Arc move CCW  arc center is defined as I and J, XY designated final position at end of move" +
                        "\nIf Z is defined and it will be the final target z" +
                        "\nIf S is defined it will be the number of line segments that make up the arc" +
                        "\nIf P is defined it will specify the pitch of the circular interpolation for cutting threads"

                    ;
                    break;
                // The G4 text names two time units: S in seconds and P in milliseconds.
                case "G4":
                    DescriptionText = HoveredWord + "  Programmable wait, Sarg is in seconds, Parg if in Milliseconds";
                    break;

                // G8, G10 and G11 carry identical text, so their results differ only in the
                // leading token.
                case "G8":
                    DescriptionText = HoveredWord + "  UNLOCK Motors, they will lock automatically on any move after this";
                    break;
                case "G10":
                    DescriptionText = HoveredWord + "  UNLOCK Motors, they will lock automatically on any move after this";
                    break;
                case "G11":
                    DescriptionText = HoveredWord + "  UNLOCK Motors, they will lock automatically on any move after this";
                    break;
                // G12 has four lines, the last ending in a newline. It is the only bore code whose
                // text explains the W argument; the G13 text below stops after the D line.
                case "G12":
                    DescriptionText = HoveredWord + "  CIRCULAR BORE CW, I=initial diameter for rough cut" +
                        "\n J is Final Diameter of bore" +
                        "\nDis the tool diameter used to calculate the offset path" +
                        "\n Warg will make a continous spiral from IDiameter to Jdiameter(minus tool radius) then make one final pass at full desired diameter\n";
                    break;
                case "G13":
                    DescriptionText = HoveredWord + "  CIRCULAR BORE CCW, I=initial diameter for rough cut" +
                        "\n J is Final Diameter of bore" +
                        "\nDis the tool diameter used to calculate the offset path";
                    break;
                // G20 and G21 are the unit pair; each description only names the unit chosen.
                case "G20":
                    DescriptionText = HoveredWord + "  Set units to Inches";
                    break;
                case "G21":
                    DescriptionText = HoveredWord + "  Set units to Millimeters";
                    break;

                // The second line of the G28 text gives an example: passing X0Y0 homes only X and
                // Y and leaves Z alone.
                case "G28":
                    DescriptionText = HoveredWord + "  home axis, responds to individual axis if args are passed" +
                        "\n X0Y0 homes only x and y not Z";
                    break;
                // G29 uses a single space after the token instead of the two-space separator used
                // by most G cases, so the result reads "G29 special exercise move".
                case "G29":
                    DescriptionText = HoveredWord + " special exercise move";
                    break;

                // The G38 text is the longest in the G range. It opens with two sample probe lines
                // whose semicolons begin in-line comments, then lists the argument forms, the P
                // pin numbers 0 to 29 grouped by axis connector, and the D probe types 0 to 4.
                // Line breaks come from embedded newline characters, so the result shows as many
                // short lines.
                case "G38":
                    DescriptionText = HoveredWord + " G38 H1 D1 I1 P0 Z-8 T12 F50;Normally open Sensor Pin A3 on Head\n" +
                        " G38 H1 D1 I0 P0 Z-8 T12 F50;Normally closed Sensor Pin A3 on Head" +
                        "\nG38[X,Y,Z,A,B,C < relativeDist >] < P probe#  <T probeHead>> \n[F feedrate] <D probeType> [I initState] [H toolIndex]" +
                        "\nif X,Y,Z,A,B,C are present, then relative, coordinated move of those axes" +
                        "\nif argF, the temporary feedrate change for this move only (note, rate must be" +
                        "\nnoRamp rate for each axis.  noRamp rate used if argF not spec'd" +
                        "\nargP selects which pins to look at for the probe:" +
                        "\n0 : No direct connect probe; canbus based probe one  *** must specify probeHead via T arg" +
                        "\n1 : Limit1 pin on X axis connector or W_RTD1 (sys30)" +
                        "\n2 : Limit2 pin on X axis connector or W_RTD2 (sys30)" +
                        "\n3 : Fault  pin on X axis connector" +
                        "\n4 : Home   pin on X axis connector" +
                        "\n 5 : unused" +
                        "\n6,7,8,9 : Limit1,Limit2,Fault,Home pin on Y axis connector" +
                        "\n10 : unused" +
                        "\n11,12,13,14 : Limit1,Limit2,Fault,Home pin on Z axis connector" +
                        "\n15 : unused" +
                        "\n16,17,18,19 : Limit1,Limit2,Fault,Home pin on A axis connector" +
                        "\n20 : unused" +
                        "\n 21,22,23,24 : Limit1,Limit2,Fault,Home pin on B axis connector" +
                        "\n25 : unused" +
                        "\n26,27,28,29 : Limit1,Limit2,Fault,Home pin on C axis connector" +
                        "\nARG_D  (same as M630)" +
                        "\n0 = PROBE_TYPE_NONE" +
                        "\n1 = PROBE_TYPE_CONTACT" +
                        "\n2 = PROBE_TYPE_BLTOUCH" +
                        "\n3 = PROBE_TYPE_HC_SR04" +
                        "\n4 = PROBE_TYPE_IGAGING" +
                        "\nARG_I - initial state of contact probe"
                    ;
                    break;








                // G53 turns fixture offsets off. G54 through G59 all carry the same "ON" text and
                // do not say which offset set each one selects.
                case "G53":
                    DescriptionText = HoveredWord + "  set fixture offsets OFF";
                    break;
                case "G54":
                    DescriptionText = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G55":
                    DescriptionText = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G56":
                    DescriptionText = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G57":
                    DescriptionText = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G58":
                    DescriptionText = HoveredWord + "  set fixture offsets ON";
                    break;
                case "G59":
                    DescriptionText = HoveredWord + "  set fixture offsets ON";
                    break;


                // G70 and G71 are bolt-hole patterns. Only the pattern name is returned, with no
                // argument help.
                case "G70":
                    DescriptionText = HoveredWord + "  Bolt Hole Circle";
                    break;
                case "G71":
                    DescriptionText = HoveredWord + "  Bolt Hole Arc";
                    break;

                // The canned cycles from G73 to G85 mostly return just the cycle name; G83 alone
                // carries a worked example.
                case "G73":
                    DescriptionText = HoveredWord + "  High-Speed Peck Drilling Canned Cycle";
                    break;
                case "G74":
                    DescriptionText = HoveredWord + "  Reverse Tap Canned Cycle";
                    break;
                case "G76":
                    DescriptionText = HoveredWord + "  Fine Boring Canned Cycle";
                    break;
                case "G77":
                    DescriptionText = HoveredWord + "  Back Bore Canned Cycle";
                    break;
                // G80 cancels the canned cycles listed around it.
                case "G80":
                    DescriptionText = HoveredWord + "  Canned Cycle Cancel";
                    break;

                case "G81":
                    DescriptionText = HoveredWord + "  Drill Canned Cycle";
                    break;
                case "G82":
                    DescriptionText = HoveredWord + "  Spot Drill Canned Cycle";
                    break;

                // The G83 text walks through the sample line "G83 I2 Z - 5.0 P - 2 F300". By its
                // own explanation, I2 is a clearance plane 2 mm above the part top, Z-5.0 is a
                // depth 5 mm below the surface, P-2 is a 2 mm peck with a lift between pecks, and
                // F300 is a feed of 300 mm per minute.
                case "G83":
                    DescriptionText = HoveredWord + "  Normal Peck Drilling Canned Cycle" +
                        "\nG83 I2 Z - 5.0 P - 2 F300; example line of code for drilling operation" +
                        "\nTool length is set to Z axis position at TOP of part, so drilling DOWN into part is NEGATIVE Z VALUE" +
                        "\nI2 initial plane is 2mm above top surface of part, clearance above part for safe travels" +
                        "\nZ - 5.0   Drill 5mm deep BELOW the surface of the part" +
                        "\nP - 2     Drill 2mm deep, then raise up the head for chip relief, then repeat the drill cycle, -2mm deeper" +
                        "\nF300 Drill 300mm per minute\n";
                    break;

                case "G84":
                    DescriptionText = HoveredWord + "  Tapping Canned Cycle";
                    break;
                case "G85":
                    DescriptionText = HoveredWord + "  Boring Canned Cycle";
                    break;




                // G90 and G91 describe absolute and relative coordinate modes.
                case "G90":
                    DescriptionText = HoveredWord + "  absolute coordintates";
                    break;
                case "G91":
                    DescriptionText = HoveredWord + "  Relative moves";
                    break;
                // G92 and G93 form a pair: G92 sets offsets and carries a warning against setting
                // Z this way, and G93 clears them.
                case "G92":
                    DescriptionText = HoveredWord + "  Sets G92 offsets, NEVER set Z offset with this";
                    break;
                case "G93":
                    DescriptionText = HoveredWord + "  Clear G92 offsets";
                    break;

                // G101 is the only laser raster G-code in the list.
                case "G101":
                    DescriptionText = HoveredWord + "  raster move (laser)";
                    break;



                // M-codes start here. The M0 text documents commands written after a semicolon on
                // the same line, each keyword followed by its argument. Each doubled backslash in
                // the literal is a C# escape for a single backslash, so the returned text shows
                // c:\documents\pictureOfCutter.jpg. The blank lines between examples come from
                // pairs of newline characters.
                case "M0":
                    DescriptionText = HoveredWord + "Programmable Stop, will pause the program until either job is killed or the PLAY button is pressed" +
                        "\nThe text AFTER the SEMICOLON  <;>  can be used to message the operator " +
                        "\nM0;SAY change tool and press start" +
                        "\nwill speak the words <change tool and press start>" +

                        "\n\nM0;PICTURE c:\\documents\\pictureOfCutter.jpg" +
                        "\nWill display the picture located in file c:\\documents\\pictureOfCutter.jpg" +
                        "\n\nM0;VIDEO c:\\documents\\videoOfloadingPart.mp3" +
                        "\nWill play the Video located in file c:\\documents\\pictureOfCutter" +
                        "\n\nM0;SEND paused for remote processingWill send <paused for remote processing> to the AUX COM PORT if it is open" +

                        "\n\nM0;SHELL FireFox.exe" +
                        "\nWill ask the windows operating system to start FireFox.exe" +

                        "\n\nThere can be more than one command after the M0, for instance " +

                        "\nM0;Say Hello;PICTURE c:\\documents\\pictureOfCutter.jpg;SEND Job Paused" +
                        "\nwill pause and say hello and show the picture and send a message to the AUX com port if open";


                    break;
                // Most M cases from here on put a single space between the token and the text, so
                // "M3" yields "M3 Spindle On, Clockwise (CNC specific)".
                case "M1":
                    DescriptionText = HoveredWord + " Sleep";
                    break;
                case "M3":
                    DescriptionText = HoveredWord + " Spindle On, Clockwise (CNC specific)";
                    break;
                case "M4":
                    DescriptionText = HoveredWord + " Spindle On, Counter-Clockwise (CNC specific)";
                    break;
                case "M5":
                    DescriptionText = HoveredWord + " Spindle Off (CNC specific)";
                    break;
                // The "();" at the end of the M6 text is part of the displayed string, not code.
                case "M6":
                    DescriptionText = HoveredWord + " Tool Change();";
                    break;
                // M7 through M11 pair coolant and vacuum on and off codes, each marked CNC
                // specific.
                case "M7":
                    DescriptionText = HoveredWord + " Mist Coolant On (CNC specific)";
                    break;
                case "M8":
                    DescriptionText = HoveredWord + " Flood Coolant On (CNC specific)";
                    break;
                case "M9":
                    DescriptionText = HoveredWord + " Coolant Off (CNC specific)";
                    break;
                case "M10":
                    DescriptionText = HoveredWord + " Vacuum On (CNC specific)";
                    break;
                case "M11":
                    DescriptionText = HoveredWord + " Vacuum Off (CNC specific)";
                    break;

                // M17 enables motor holding torque. The opposite wording appears under both M18
                // and M84, which return the same text.
                case "M17":
                    DescriptionText = HoveredWord + " enable the holding torque on stepping motors";
                    break;

                case "M18":
                    DescriptionText = HoveredWord + " releases the holding torque on stepping motors";
                    break;
                // M30 and M40 through M45 cover end of program, part eject, spindle speed range,
                // stand-by on exhausted material and spindle coolant.
                case "M30":
                    DescriptionText = HoveredWord + " notify end of program";
                    break;
                case "M40":
                    DescriptionText = HoveredWord + " Eject Part";
                    break;
                case "M41":
                    DescriptionText = HoveredWord + " set spindle to LOW speed range";
                    break;
                case "M42":
                    DescriptionText = HoveredWord + " set spindle to HIGH speed range";
                    break;
                case "M43":
                    DescriptionText = HoveredWord + " Stand by on material exhausted";
                    break;
                case "M44":
                    DescriptionText = HoveredWord + " Spindle Coolant On";
                    break;
                case "M45":
                    DescriptionText = HoveredWord + " Spindle Coolant Off";
                    break;

                // M69 through M84 are single-line descriptions for a communication test, power
                // supply, extruder mode and motor release.
                case "M69":
                    DescriptionText = HoveredWord + " used for high speed com test";
                    break;
                case "M80":
                    DescriptionText = HoveredWord + " ATX Power On";
                    break;
                case "M81":
                    DescriptionText = HoveredWord + " ATX Power Off";
                    break;
                case "M82":
                    DescriptionText = HoveredWord + " set extruder to absolute mode";
                    break;
                case "M83":
                    DescriptionText = HoveredWord + " set extruder to relative mode";
                    break;
                case "M84":
                    DescriptionText = HoveredWord + " releases the holding torque on stepping motors";
                    break;

                // M91 and M92 set per-axis maximum travel and steps per unit.
                case "M91":
                    DescriptionText = HoveredWord + " Set axis_MaxTravel in mm";
                    break;

                case "M92":
                    DescriptionText = HoveredWord + " Set axis_steps_per_unit";
                    break;

                // M93 through M99 each set a polarity. From M95 on, the texts note that they take
                // the X, Y, Z, A, B and C axis letters.
                case "M93":
                    DescriptionText = HoveredWord + " Set home sensor polarity";
                    break;
                case "M94":
                    DescriptionText = HoveredWord + " Set Motor direction polarity";
                    break;

                case "M95":
                    DescriptionText = HoveredWord + " sets stall sensor polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M96":
                    DescriptionText = HoveredWord + " sets the enable bit polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M97":
                    DescriptionText = HoveredWord + " sets the step bit polarity (uses X, Y, Z, A, B, C)";
                    break;

                case "M98":
                    DescriptionText = HoveredWord + " sets limit1 sensor polarity (uses X, Y, Z, A, B, C)";
                    break;
                case "M99":
                    DescriptionText = HoveredWord + " sets limit2 sensor polarity (uses X, Y, Z, A, B, C)";
                    break;

                // M101 through M103 control the extruder: forward, reverse and off.
                case "M101":
                    DescriptionText = HoveredWord + " turn on extuder, set rate and cont extrude";
                    break;
                case "M102":
                    DescriptionText = HoveredWord + " turn on extuder, set rate and cont reverse extrude";
                    break;
                case "M103":
                    DescriptionText = HoveredWord + " turn extruder off";
                    break;

                // M104 sets the head temperature from S. M109, further down, also waits for the
                // head to reach that temperature.
                case "M104":
                    DescriptionText = HoveredWord + " Set Head temperature to Sarg (deg C)";
                    break;


                // M105 and M107 put their T argument on a second line, naming T as the head
                // address.
                case "M105":
                    DescriptionText = HoveredWord + " get Head temperature\n Targ is head address";
                    break;
                // M106 has five lines. The first gives fan speed from S, and the rest explain how
                // the same code can tie an output such as a clinch or LEDs to the times a head
                // dispenses because of an E argument. The text ends with a newline.
                case "M106":
                    DescriptionText = HoveredWord + " Set Head Fan Speed to Sarg (0-100%)" +
                        "\nAlso used to assign a output" +
                        "\nASuch as Clinch or Leds to be ON" +
                        "\nWhen ever head is dispensing material" +
                        "\nDue to a Gcode move with Valid E argument\n";
                    break;
                case "M107":
                    DescriptionText = HoveredWord + " Turn Fan off\nTarg is head address";
                    break;
                case "M109":
                    DescriptionText = HoveredWord + " Set Head temperature to Sarg \nWait for head to get to temperature";
                    break;
                // M115 reads the motion controller firmware revision.
                case "M115":
                    DescriptionText = HoveredWord + " READ Motion Controller firmware revision level we are using";
                    break;

                // M140 through M143 cover the bed, the chamber, build platform hold-down and the
                // hot-end temperature limit.
                case "M140":
                    DescriptionText = HoveredWord + " Set bed temperature";
                    break;
                case "M141":
                    DescriptionText = HoveredWord + " set chamber temperature (uses S)";
                    break;
                case "M142":
                    DescriptionText = HoveredWord + " set the holding pressure on build platform, ie vacuum hold down";
                    break;
                case "M143":
                    DescriptionText = HoveredWord + " Maximum hot-end temperature";
                    break;

                case "M160":
                    DescriptionText = HoveredWord + " Number of mixed materials";
                    break;

                // M190 and M191 wait for the hotbed and chamber temperatures, both using S.
                case "M190":
                    DescriptionText = HoveredWord + " wait for hotbed to reach temp (uses S)";
                    break;
                case "M191":
                    DescriptionText = HoveredWord + " wait for chamber to reach temp (uses S)";
                    break;

                // M200 through M236 are motion and machine setup codes. Many of their texts end
                // with a parenthesised list of the argument letters the command takes, such as
                // "(uses X, Y, Z, A, B, C)".
                case "M200":
                    DescriptionText = HoveredWord + " Set filament diameter or volume";
                    break;
                case "M201":
                    DescriptionText = HoveredWord + " Set max printing acceleration";
                    break;
                case "M202":
                    DescriptionText = HoveredWord + " Set max travel acceleration";
                    break;
                case "M203":
                    DescriptionText = HoveredWord + " Sets the Maximum G0/Rapid velocity UNIT/MIN (and Homing/Accel ramp)";
                    break;

                // M204 and M205 set the no-ramp speed and the home speed.
                case "M204":
                    DescriptionText = HoveredWord + " set no ramp speed, no acceleration below this point";
                    break;
                case "M205":
                    DescriptionText = HoveredWord + " set home speed";
                    break;
                case "M206":
                    DescriptionText = HoveredWord + " Sets the homing routine hysteresis location (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M207":
                    DescriptionText = HoveredWord + " calibrate z axis by detecting z max length";
                    break;
                case "M208":
                    DescriptionText = HoveredWord + " Sets the acceleration constant (uses X, Y, Z, A, B, C)";
                    break;
                case "M209":
                    DescriptionText = HoveredWord + " Sets the minimum axis speed (UNITS/MIN) (uses X, Y, Z, A, B, C)";
                    break;
                case "M210":
                    DescriptionText = HoveredWord + " Sets the maximum axis speed (UNITS/MIN) (uses X, Y, Z, A, B, C)";
                    break;
                case "M211":
                    DescriptionText = HoveredWord + " Sets the machine minimum pulse rate limit (uses S)";
                    break;
                case "M212":
                    DescriptionText = HoveredWord + " Sets the machine maximum pulse rate limit (uses S)";
                    break;
                case "M213":
                    DescriptionText = HoveredWord + " sets the per motor/axis installation status (uses X,Y,Z,A,B,C)";
                    break;
                case "M214":
                    DescriptionText = HoveredWord + " sets the per motor/axis type (linear/rotary) (uses X,Y,Z,A,B,C)";
                    break;
                case "M215":
                    DescriptionText = HoveredWord + " Sets the homing routine start location (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M216":
                    DescriptionText = HoveredWord + " Sets the homing routine end location (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M217":
                    DescriptionText = HoveredWord + " sets the max deceleration rate (for abort) (mm/sec/sec)  (uses X, Y, Z, A, B, C)";
                    break;
                case "M218":
                    DescriptionText = HoveredWord + " set the fixture offsets  (uses O, X, Y, Z, A, B, C)";
                    break;
                case "M219":
                    DescriptionText = HoveredWord + " set the draft mode error tolerance (uses S)";
                    break;

                // The "-- DEAD" at the end of the M220 text is returned as part of the
                // description.
                case "M220":
                    DescriptionText = HoveredWord + " set speed factor override percentage -- DEAD";
                    break;
                // The M221 string contains a call-like fragment and a double slash. Both are plain
                // characters inside the literal and are shown to the user as written.
                case "M221":
                    DescriptionText = HoveredWord + " execute immediate the change in fudge factor. AddCommandToQue(SINGLE_STEP);   return;//set extrude factor override percentage";
                    break;
                case "M222":
                    DescriptionText = HoveredWord + " set the centripetal accelleration radius (uses S)";
                    break;
                case "M223":
                    DescriptionText = HoveredWord + " Sets the re-homing speed (UNITS/MIN) (uses X, Y, Z, A, B, C)";
                    break;
                // M226 through M232 cover a pause, extruder prime control, temperature waiting and
                // override percentages.
                case "M226":
                    DescriptionText = HoveredWord + " Gcode Initiated Pause -- SHELL";
                    break;
                case "M227":
                    DescriptionText = HoveredWord + " enable auto extruder unprime and prime (uses S)";
                    break;
                case "M228":
                    DescriptionText = HoveredWord + " Disable Automatic Reverse and Prime";
                    break;
                case "M229":
                    DescriptionText = HoveredWord + " extrusion control (uses E, P, S)";
                    break;
                case "M230":
                    DescriptionText = HoveredWord + " Disable / Enable Wait for Temperature Change";
                    break;
                case "M231":
                    DescriptionText = HoveredWord + " set motion feedrate override percentage (uses S)";
                    break;
                case "M232":
                    DescriptionText = HoveredWord + " set motion override percentage (uses S)";
                    break;
                case "M233":
                    DescriptionText = HoveredWord + " set homing pop-off distance (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                case "M234":
                    DescriptionText = HoveredWord + " set motor position (absolute) (inch/mm/deg) (uses X, Y, Z, A, B, C)";
                    break;
                // M235 and M236 list mixed argument letters, such as S, P, A, Y and Z for the
                // rotary axis plane.
                case "M235":
                    DescriptionText = HoveredWord + " set rotary axis plane and offset (uses S, P, A, Y, Z)";
                    break;
                case "M236":
                    DescriptionText = HoveredWord + " write device type and revision to flash (option bytes) (uses T, S, I, P)";
                    break;

                // M600 turns all HSS outputs off. M601 through M612 each enable one output whose
                // number is the label minus 600, so M607 enables out7.
                case "M600":
                    DescriptionText = HoveredWord + " disable all HSS outputs";
                    break;
                case "M601":
                    DescriptionText = HoveredWord + " enable HSS out1";
                    break;
                case "M602":
                    DescriptionText = HoveredWord + " enable HSS out2";
                    break;
                case "M603":
                    DescriptionText = HoveredWord + " enable HSS out3";
                    break;
                case "M604":
                    DescriptionText = HoveredWord + " enable HSS out4";
                    break;
                case "M605":
                    DescriptionText = HoveredWord + " enable HSS out5";
                    break;
                case "M606":
                    DescriptionText = HoveredWord + " enable HSS out6";
                    break;
                case "M607":
                    DescriptionText = HoveredWord + " enable HSS out7";
                    break;
                case "M608":
                    DescriptionText = HoveredWord + " enable HSS out8";
                    break;
                case "M609":
                    DescriptionText = HoveredWord + " enable HSS out9";
                    break;

                // M610 through M612 apply the same rule to two-digit outputs, ending at out12.
                case "M610":
                    DescriptionText = HoveredWord + " enable HSS out10";
                    break;
                case "M611":
                    DescriptionText = HoveredWord + " enable HSS out11";
                    break;
                case "M612":
                    DescriptionText = HoveredWord + " enable HSS out12";
                    break;


                // M620 through M623 are laser controls: enable on head T, power from P as 0 to 100
                // percent, raster mode and one-shot pulse mode.
                case "M620":
                    DescriptionText = HoveredWord + " M620  Enable Laser on head address Targ";
                    break;

                case "M621":
                    DescriptionText = HoveredWord + " M621  Set Laser power to Parg  0-100%";
                    break;
                case "M622":
                    DescriptionText = HoveredWord + " Laser raster mode control (uses O, S, D, P, I)";
                    break;

                case "M623":
                    DescriptionText = HoveredWord + " Laser pulse (one-shot) mode control (uses P, D)";
                    break;



                // M660 is the code the H1 to H19 texts name as the way the Z offsets are defined.
                case "M660":
                    DescriptionText = HoveredWord + " set tool length and diameter";
                    break;

                // M670 through M675 control lights and a turbo mode; M670 and M671 take their duty
                // from S.
                case "M670":
                    DescriptionText = HoveredWord + " turn on DD light with Duty Sarg";
                    break;
                case "M671":
                    DescriptionText = HoveredWord + " turn on hotbed danger backlight with duty  Sarg";
                    break;
                case "M672":
                    DescriptionText = HoveredWord + " attaches the DDlight to one of the sensor status";
                    break;
                case "M673":
                    // The M673 literal also contains a call-like fragment, which is shown as
                    // written.
                    DescriptionText = HoveredWord + " ContinueToNextStep(); return;//turns light on with code syncronized the gcode execution.";
                    break;
                case "M674":
                    DescriptionText = HoveredWord + " sets it in TURBO MODE";
                    break;
                case "M675":
                    DescriptionText = HoveredWord + " sets the response light hss pwm";
                    break;

                // M680 and M681 share the same cautionary text.
                case "M680":
                    DescriptionText = HoveredWord + " sets the z axis home offsets only use if you are sure.";
                    break;
                case "M681":
                    DescriptionText = HoveredWord + " sets the z axis home offsets only use if you are sure.";
                    break;
                // M682 and M683 cover Z sensor calibration and the headroom of the serial receive
                // buffer.
                case "M682":
                    DescriptionText = HoveredWord + " Calibrate Z axis sensor locations";
                    break;
                case "M683":
                    DescriptionText = HoveredWord + " set the headroom for the normal serial rx buffer (uses S)";
                    break;

                // M701 and M702 set the status update rate and temperature-driven fan control.
                case "M701":
                    DescriptionText = HoveredWord + " set auto status update rate and page selection (uses S, P, E)";
                    break;
                case "M702":
                    DescriptionText = HoveredWord + " turn fan on based on temperature (ie, motor cooling) (uses S, P)";
                    break;
                // The M703 text works through "M703 T15 S12": head 15 follows commands sent to
                // head 12 and turns on its flow, clinch valve or LED while head 12 dispenses. The
                // text ends with a newline.
                case "M703":
                    DescriptionText = HoveredWord + " Clones a head to another head (M703 T15 S12)" +
                        "\n Tells Head 15 to listen to all commands to Head 12" +
                        "\n and to turn on material flow, or clinch valve/LED" +
                        "\n When the head 12 is dispensing material" +
                        "\n Due to a GCode move with a E argument\n";
                    break;
                // M704 through M716 manage heads: grouping, reset, sync, stop, pause, resume, RTD
                // enables, a default P, the alias table, the LED display and registration.
                case "M704":
                    DescriptionText = HoveredWord + " remove device to Group (uses S, P)";
                    break;
                case "M705":
                    DescriptionText = HoveredWord + " reset HH (uses P)";
                    break;

                case "M706":
                    DescriptionText = HoveredWord + " sync HH (uses P)";
                    break;
                case "M707":
                    DescriptionText = HoveredWord + " STOP HH (uses P)";
                    break;
                case "M708":
                    DescriptionText = HoveredWord + " pause HH (uses P)";
                    break;
                case "M709":
                    DescriptionText = HoveredWord + " resume device (from pause or stop) (uses T)";
                    break;
                case "M710":
                    DescriptionText = HoveredWord + " enable/disable RTD1 (uses S, P)";
                    break;
                case "M711":
                    DescriptionText = HoveredWord + " enable/disable RTD2 (uses S, P)";
                    break;
                case "M712":
                    DescriptionText = HoveredWord + " enable/disable RTD3 (uses S, P)";
                    break;


                case "M713":
                    DescriptionText = HoveredWord + " set default P value for missing argP";
                    break;
                case "M714":
                    DescriptionText = HoveredWord + " update devicePosition alias table";
                    break;
                case "M715":
                    DescriptionText = HoveredWord + " set LED display selection";
                    break;
                case "M716":
                    DescriptionText = HoveredWord + " register HH (uses P)";
                    break;

                // M717 and M718 cover forcing outgoing mail and the hotbed status update rate.
                case "M717":
                    DescriptionText = HoveredWord + " force send of outgoing mail";
                    break;
                case "M718":
                    DescriptionText = HoveredWord + " set auto status update rate and page selection for Hotbed (uses S, E)";
                    break;

                // By its own text, M719 counts its S value in 100 ms steps. S1 is therefore 100
                // ms, or ten reports a second, and S5 would be 500 ms, or two reports a second.
                case "M719":
                    DescriptionText = HoveredWord + " set Motion Controller status reporting rate in 100ms increments" +
                        "\nExample:" +
                        "\nM719 S1;report 10 times a second";
                    break;







                // M720 through M724 are direct extrusion controls that share the P, F, E, S
                // argument list.
                case "M720":
                    DescriptionText = HoveredWord + " direct MAIN extrusion control (uses P, F, E, S)";
                    break;
                case "M721":
                    DescriptionText = HoveredWord + " direct UNPRIME extrusion control (uses P, F, E, S)";
                    break;
                case "M722":
                    DescriptionText = HoveredWord + " direct PRIME extrusion control (uses P, F, E, S)";
                    break;
                case "M723":
                    DescriptionText = HoveredWord + " MANUAL extrusion control (uses P, F, E, S)";
                    break;
                case "M724":
                    DescriptionText = HoveredWord + " direct DWELL (no stepping) extrusion control (uses P, F, E, S)";
                    break;
                // M725 through M734 set per-head factors and limits, and each takes T to pick the
                // head.
                case "M725":
                    DescriptionText = HoveredWord + " set the Nolan Factors for controlling the heater switch (uses T, P, E, S)";
                    break;
                case "M726":
                    DescriptionText = HoveredWord + " set the Nolan Factors for controlling the fan switch (uses T, P, E, S)";
                    break;
                case "M727":
                    DescriptionText = HoveredWord + " set LED override values and mask (uses T, S, P)";
                    break;
                case "M728":
                    DescriptionText = HoveredWord + " set motor current boost control (uses T, S)";
                    break;
                case "M729":
                    DescriptionText = HoveredWord + " set motor microsteps control (uses T, S)";
                    break;
                case "M730":
                    DescriptionText = HoveredWord + " set not to exceed temp for motor (uses T, S)";
                    break;
                case "M731":
                    DescriptionText = HoveredWord + " set not to exceed temp for heater (uses T, S)";
                    break;
                case "M732":
                    DescriptionText = HoveredWord + " set maximum step rate for motor (microsteps/sec) (uses T, F)";
                    break;
                case "M733":
                    DescriptionText = HoveredWord + " set maximum allowable RTD temperature delta (uses T, S)";
                    break;
                case "M734":
                    DescriptionText = HoveredWord + " set HH error reporting rate for redundant error codes (uses T, F)";
                    break;
                // M735 through M744 fill buffers and move page data among the device, the incoming
                // and outgoing buffers and the host.
                case "M735":
                    DescriptionText = HoveredWord + " fill the incoming page data buffer with S (uses S)";
                    break;
                case "M736":
                    DescriptionText = HoveredWord + " fill the outgoing page data buffer with S (uses S)";
                    break;
                case "M737":
                    DescriptionText = HoveredWord + " erase flash page in selected (physical) device (uses T, I, P)";
                    break;
                case "M738":
                    DescriptionText = HoveredWord + " transfer data page from (physical) device to incoming buffer (uses T, I, P, S)";
                    break;
                case "M739":
                    DescriptionText = HoveredWord + " transfer data page from incoming to outgoing buffer";
                    break;
                case "M740":
                    DescriptionText = HoveredWord + " transfer data page from outgoing buffer to (physical) device (uses T, I, P, S)";
                    break;
                case "M741":
                    DescriptionText = HoveredWord + " transfer incoming page related data from the device to the to host (uses S)";
                    break;
                // The M742 text says the command takes a comment and cannot be queued. That note
                // is user-facing text; nothing here acts on it.
                case "M742":
                    DescriptionText = HoveredWord + " transfer data page in ASCII text from host to outgoing buffer (uses S, P, comment) <-- can't go in queue because of needing comment";
                    break;
                case "M743":
                    DescriptionText = HoveredWord + " transfer generally (read only) device info from inbox to host (uses T, S)";
                    break;
                case "M744":
                    DescriptionText = HoveredWord + " transfer alias list from device to inbox (uses T)";
                    break;
                case "M745":
                    DescriptionText = HoveredWord + " force HH to invert polarity of direction pin (uses P)";
                    break;
                // M746 through M754 cover the device bootloader, flash locking and option-byte
                // writes.
                case "M746":
                    DescriptionText = HoveredWord + " start the bootloader for the selected physical device (uses T)";
                    break;
                case "M747":
                    DescriptionText = HoveredWord + " prepare device for download (uses P)";
                    break;
                case "M748":
                    DescriptionText = HoveredWord + " process next line of intel hex format bootloader data (uses P, comment) <-- can't go in queue because of needing comment";
                    break;
                case "M749":
                    DescriptionText = HoveredWord + " exit the device bootloader";
                    break;
                case "M750":
                    DescriptionText = HoveredWord + " unlock flash for erase/write access for the selected physical device (uses T)";
                    break;
                case "M751":
                    DescriptionText = HoveredWord + " lock flash to prevent erase/write access for the selected physical device (uses T)";
                    break;
                case "M752":
                    DescriptionText = HoveredWord + " write hardware type to flash (option bytes) using device bootloader (uses S)";
                    break;
                case "M753":
                    DescriptionText = HoveredWord + " write hardware revision to flash (option bytes) using device bootloader (uses  S)";
                    break;
                case "M754":
                    DescriptionText = HoveredWord + " write hardware key to flash (option bytes) using device bootloader (uses S)";
                    break;
                // M755 through M760 cover heater PWM, layer height and weight, extrusion volume
                // conversion and temperature calibration.
                case "M755":
                    DescriptionText = HoveredWord + " set extruder heater pwm (uses T, S)";
                    break;
                case "M756":
                    DescriptionText = HoveredWord + " set layer height (mm) (uses S)";
                    break;
                case "M757":
                    DescriptionText = HoveredWord + " set layer/path weight (mm) (uses S)";
                    break;
                case "M758":
                    DescriptionText = HoveredWord + " set extrusion step to volume conversion (steps per nL) (uses T, S)";
                    break;
                case "M759":
                    DescriptionText = HoveredWord + " enable temperature calibration (uses T, S)";
                    break;
                case "M760":
                    DescriptionText = HoveredWord + " disable temperature calibration";
                    break;
                // M761 through M770 cover system info transfer, error clearing and a system
                // bootloader sequence that parallels the device bootloader codes above.
                case "M761":
                    DescriptionText = HoveredWord + " transfer system info in ASCII text from main board to host (uses S, P)";
                    break;
                case "M762":
                    DescriptionText = HoveredWord + " transfer system info in ASCII text from host to main board (uses S, P, comment)";
                    break;
                case "M763":
                    DescriptionText = HoveredWord + " clear error on selected device(s) (uses T)";
                    break;
                case "M766":
                    DescriptionText = HoveredWord + " start the system bootloader process";
                    break;
                case "M767":
                    DescriptionText = HoveredWord + " prepare system  for download (uses P)";
                    break;
                case "M768":
                    DescriptionText = HoveredWord + " process next line of intel hex format of system bootloader data (uses P, comment) <-- can't go in queue because of needing comment";
                    break;
                case "M769":
                    DescriptionText = HoveredWord + " exit the system bootloader";
                    break;
                case "M770":
                    DescriptionText = HoveredWord + " leave system bootloader and jump to application main()";
                    break;
                // M771 through M782 cover laser image controls, metrics, the crash log, timing
                // measurement, position reporting and a print-air switch.
                case "M771":
                    DescriptionText = HoveredWord + " load laser image data controls (scale, offset, max)";
                    break;
                case "M772":
                    DescriptionText = HoveredWord + " reset metrics for new job";
                    break;
                case "M773":
                    DescriptionText = HoveredWord + " send motion metrics to host";
                    break;
                case "M774":
                    DescriptionText = HoveredWord + " send queue metrics to host";
                    break;
                case "M775":
                    DescriptionText = HoveredWord + " send current status/queue values to host";
                    break;
                case "M776":
                    DescriptionText = HoveredWord + " send cmd/motionQ usage histograms to host";
                    break;
                case "M777":
                    DescriptionText = HoveredWord + " send and/or erase the crash log (uses S, E, D)";
                    break;
                case "M778":
                    DescriptionText = HoveredWord + " enable slice time measurement (uses I, S)";
                    break;
                case "M779":
                    DescriptionText = HoveredWord + " dump slice time measurements";
                    break;
                case "M780":
                    DescriptionText = HoveredWord + " enable/disable auto XYZABC position reporting";
                    break;
                case "M781":
                    DescriptionText = HoveredWord + " write hardware type to flash (option bytes) (uses T, D, O, P)";
                    break;
                case "M782":
                    DescriptionText = HoveredWord + " enable/disable 'print air' feature (uses S)";
                    break;
                // M790 and M791 notify on a layer change and queue a picture.
                case "M790":
                    DescriptionText = HoveredWord + " notify when layer is changed";
                    break;
                case "M791":
                    DescriptionText = HoveredWord + " take a picture, add to que so it can fire at the right time";
                    break;


                // M792 describes keyword actions written after a semicolon, each with an example.
                // The doubled backslashes in paths become single ones in the returned text, so the
                // PIC example shows C:\testPicture.png. Lines are separated by embedded newlines,
                // and the standalone newline literals make the blank lines between examples.
                case "M792":
                    DescriptionText = HoveredWord + " Executes an ACTION based on a KEY WORD immediately after the semicolon," +
                        "\n SAY PIC VID SEND BEEP SHELL, are the Keywords" +
                        "\n" +
                        "\n M792 ;SAY Turn on pump now" +
                        "\n the computer will speak the words     Turn on pump now" +
                        "\n" +
                        "\n M792 ;PIC C:\\testPicture.png" +
                        "\n will show the picture from the file C:\\testPicture.png" +
                        "\n" +
                        "\n M792 ;VID C:\\TestMovie.MP4" +
                        "\n Will prepare to play the video from C:\\TestMovie.MP4" +
                        "\n" +
                        "\n M792 ;SEND mission acomplished" +
                        "\n will send the test  mission acomplished  to the Auxillary port if it is connected" +
                        "\n" +
                        "\n M792 ;BEEP" +
                        "\n will play the beep sound on the computer" +
                        "\n" +
                        "\n M792 ;SHELL launchMissle.exe" +
                        "\n will try to start the program    launchMissle.exe" +
                        "\n" +
                        "\n There can be more than one command after the M792, for instance " +
                        "\n M792;Say Hello;PICTURE c:\\documents\\pictureOfCutter.jpg;SEND Job Paused" +
                        "\n will say hello and show the picture and send a message to the AUX com port if open";
                    break;
                // M793 and M794 return text stating that they are not implemented.
                case "M793":
                    DescriptionText = HoveredWord + " Not Implemented";
                    break;
                case "M794":
                    DescriptionText = HoveredWord + " Not Implemented";
                    break;
                // M795 through M799 are jog, debug and clock status codes.
                case "M795":
                    DescriptionText = HoveredWord + " sets jogvalueValueInUnits (uses S)";
                    break;
                case "M796":
                    DescriptionText = HoveredWord + " DEBUG: kill return OK's bakc to repetier for testing flow control";
                    break;
                case "M797":
                    DescriptionText = HoveredWord + " enable/disable debug reporting strings ' > GB: ' (uses S)";
                    break;
                case "M798":
                    DescriptionText = HoveredWord + " dump strings to host (debug MCODE) -- warning, must reset after using this MCODE (uses T)";
                    break;
                case "M799":
                    DescriptionText = HoveredWord + " get PLL and Clock status for 407";
                    break;

                // M868 and M869 move the table up and down.
                case "M868":
                    DescriptionText = HoveredWord + " Move table up";
                    break;
                case "M869":
                    DescriptionText = HoveredWord + " Move table down";
                    break;
                // This text is assigned without the HoveredWord prefix, so the result is the bare
                // phrase "rectangluar pocket mill".
                case "M960":
                    DescriptionText = "rectangluar pocket mill";
                    break;
                // Any token without a label ends up here, including letters other than G, H, M and
                // T, unlisted numbers, wrong case and null. The token is appended after the
                // message, so "G5" yields "CODE NOT SUPPORTED G5".
                default:
                    DescriptionText = "CODE NOT SUPPORTED " + HoveredWord;
                    break;

            }

            // Returns the text chosen by the switch. Unknown or null input still produces a string
            // here rather than an exception.
            return DescriptionText;
        }
    }
}
