/*
 * Turns the process command line into a dictionary of lowercased parameter names and their string
 * values, then reads typed values from it with fallbacks. Parse must run before any getter, or
 * every lookup returns its default.
 */
using System;
using System.Collections.Generic;

using LorroTra;

namespace LorroTra
{
    public class AppCommandLine
	{
		private Dictionary<string, string> _params;
		public Dictionary<string, string> Params
		{
			get
			{
				// Created on first use, so lookups before Parse see an empty dictionary instead of
				// null.
				if (_params == null)
				{
					_params = new Dictionary<string, string>();
				}
				return _params;
			}
			set
			{
				_params = value;
			}
		}

		public int RunnerHandle
		{
			get
			{
				return this.GetIntParam(C.CommandLine.RunnerHandle, 0);
			}
		}

		public int SplashHandle
		{
			get
			{
				return this.GetIntParam(C.CommandLine.SplashHandle, 0);
			}
		}

		public bool NoAppMonitor
		{
			get
			{
				return this.GetBoolParam(C.CommandLine.NoAppMonitor, false);
			}
		}

		public bool ConfigfromApp
		{
			get
			{
				return this.GetBoolParam(C.CommandLine.ConfigFromApp, false);
			}
		}

		public bool AppFromConfig
		{
			get
			{
				return this.GetBoolParam(C.CommandLine.AppFromConfig, false);
			}
		}

		public void Parse()
		{
			// The first element is the executable path, and it is stored as a key like any other
			// argument.
			string[] s = Environment.GetCommandLineArgs();

			foreach (string command in s)
			{
				try
				{
					string command2 = command;
					// Strips any run of leading '/', '-' or '\' characters, so "--NoAppMonitor=1"
					// becomes the key "noappmonitor" with the value "1".
					while (command2.StartsWith("/") || command2.StartsWith("-") || command2.StartsWith("\\"))
					{
						command2 = command2.Substring(1);
					}

				    string[] param = command2.Split('=');
				    string param_name = "";
				    string param_value = "";

					if (param.Length >= 1)
					{
						param_name = param[0].ToLower();
					}

					// Only the text between the first and second '=' is kept, so "a=b=c" gives
					// "b". A bare flag gives an empty value.
					if (param.Length >= 2)
					{
						param_value = param[1];
					}

					// If an argument repeats, the last occurrence wins.
					if (Params.ContainsKey(param_name))
					{
						Params[param_name] = param_value;
					}
					else
					{
						Params.Add(param_name, param_value);
					}
				}
				catch (Exception e)
				{
				    App.ReportException(e);
				}
			}
		}

		public bool HasParam(string paramName)
		{
            if (LorroTra.X.String.IsEmpty(paramName)) return false;
            // Trims and lowercases the requested name to match how Parse stored the keys.
            return Params.ContainsKey(paramName.Trim().ToLower());
		}

		public string GetStringParam(string paramName, string defaultValue = "")
		{
			if (!HasParam(paramName)) return defaultValue;
			return Params[paramName.Trim().ToLower()];
		}

		public int GetIntParam(string paramName, int defaultValue = 0)
		{
            // When the parameter is missing, an empty string is passed to the converter along with
            // the caller's default.
            return Conv.ToInt(this.GetStringParam(paramName, ""), defaultValue);
		}

		public bool GetBoolParam(string paramName, bool defaultValue = false)
		{
            return Conv.ToBool(this.GetStringParam(paramName, ""), defaultValue);
		}

		public T GetEnumParam<T>(string paramName, T defaultValue)
		{
            return Conv.ToEnum<T>(this.GetStringParam(paramName, ""), defaultValue);
		}
	}
}
