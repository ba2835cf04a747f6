/*
 * Starts the application by running a new Form1 as its main form.
 */
using System;
using System.Windows.Forms;

namespace ckCF20
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new Form1());



        }

    }
}
