/*
 * Puts the app domain's relative search path at the front of this process's PATH, and Initialize
 * only runs that step.
 */
using System;
using System.Web;

namespace FenroRa 
{
    public class Stwldr 
    {
        public static void PrependSearchPath () 
        {
            string searchPath = System.AppDomain.CurrentDomain.RelativeSearchPath;

            string currentPath = System.Environment.GetEnvironmentVariable("PATH");

            // The check needs the path followed by ";", so repeat calls add it only once.
            if (! ( currentPath.Contains( searchPath + ";" ) ) )
            {

                string newPath = searchPath + ";" + currentPath;

                // The Process target changes only this process's environment.
                System.Environment.SetEnvironmentVariable("PATH", newPath, EnvironmentVariableTarget.Process);


            }
        }

        public static void Initialize()
        {

            PrependSearchPath();

        }
    }
}
