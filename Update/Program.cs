using System;
using System.Net;
using System.Diagnostics;
using System.Linq;
using System.IO;

namespace Update
{
    class Program
    {
        public static void DownloadFile(string name)
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

            WebClient wc = new WebClient();

            try
            {
                wc.DownloadFile("http://downloads.example/Content/" + name, fileName);

            }

            catch { }

        }

        public static byte[] ToByteArray(Stream stream)
        {

            MemoryStream ms = new MemoryStream();
            byte[] chunk = new byte[4096];
            int bytesRead;
            while ((bytesRead = stream.Read(chunk, 0, chunk.Length)) > 0)
            {
                ms.Write(chunk, 0, bytesRead);
            }
            return ms.ToArray();
        }

        static void Main(string[] args)
        {
            bool isCompleted = false;

            while (isCompleted == false)
            {
                try
                {
                    string[] files = System.IO.File.ReadAllLines("ForUPDATES.txt");


                    if (files.Length != 0)
                    {
                        Console.WriteLine("Count files for Updates - " + (files.Length - 1));

                        try
                        {
                            Process[] processes = Process.GetProcesses();
                            foreach (Process pr in processes.Where(pr => pr.ProcessName.ToLower() == "termidroidnetwork"))
                            {
                                pr.Kill();

                            }

                            Console.WriteLine("Closing TDN...");

                            System.Threading.Thread.Sleep(10000);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }



                        try
                        {
                            Process[] processes = Process.GetProcesses();
                            foreach (Process pr in processes.Where(pr => pr.ProcessName.ToLower() == "instancechromium22"))
                            {
                                pr.Kill();

                            }
                        }

                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }



                        System.Threading.Thread.Sleep(10000);

                        try
                        {
                            Process[] processes = Process.GetProcesses();
                            foreach (Process pr in processes.Where(pr => pr.ProcessName.ToLower() == "chromium"))
                            {
                                pr.Kill();

                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }


                        for (int i = 0; i < files.Length; i++)
                        {

                            if (i != 0 && files[i].Contains("."))
                            {

                                if (File.Exists(files[i])) File.Delete(files[i]);


                                DownloadFile(files[i]);

                                Console.WriteLine("Dowload - " + files[i]);

                            }

                        }

                        Console.WriteLine("All Files Download!!!");

                        isCompleted = true;


                        System.IO.File.Delete("ForUPDATES.txt");


                        string dir = AppDomain.CurrentDomain.BaseDirectory;
                        string exefile = "TermidroidNetwork.exe";
                        var invok = new Process
                        {
                            StartInfo =
                        {
                            FileName = System.IO.Path.Combine(dir, exefile),
                            UseShellExecute = false,
                            Verb = "runas"
                        }
                        };

                        invok.Start();

                    }

                    isCompleted = true;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);

                }

            }

        }
    }
}
