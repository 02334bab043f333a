/*
 * Reads a G-code file into memory as one ASCII byte array per line, alongside a current line
 * index, the loaded line count and a MotorAction instance.
 */
using System.Collections.Generic;
using System.Text;

namespace Repetrel.GcodeClasses
{
    public class GcodeMotion
    {     

        public List<byte[]> GcodeByteArray = new List<byte[]>();
        
        private Point3D G920XYZOffset = new Point3D();

        public MotorAction MotorAction = new MotorAction();

        public int CurrentLine = 0;
        public int MaxLine = 0;

        //打开文件
        public bool Open(string fileName)
        { 
            // Any read failure returns false; lines added before it stay in the list and MaxLine
            // keeps its previous value.
            try
            {
                using (System.IO.StreamReader sr = System.IO.File.OpenText(fileName))
                {
                    string str = string.Empty;
                    while ((str = sr.ReadLine()) != null)
                    {
                        // Characters outside ASCII become '?' bytes, and lines are appended, so a
                        // second Open adds to those already held.
                        GcodeByteArray.Add(System.Text.Encoding.ASCII.GetBytes(str));
                    }
                    MaxLine = GcodeByteArray.Count;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void StartEmulation()
        { 
            
        }
    }
}
