// Stand-in for the engine's player (the start): Program.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Connection;
using SpheroUnityPlugin;
using SpheroUnityPlugin.AsyncMessages;
using SpheroUnityPlugin.Internal.Power;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The scenes the code loads by name, and the streaming assets where the build copies them, for the
	/// Player and the tests.
	/// </summary>
	public static class Scenes
	{
		public static void RegisterAll()
		{
			EngineHost.SetStreamingAssetsPath(Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets"));
			EngineHost.RegisterScene(BootScene.Name, BootScene.Build);
			EngineHost.RegisterScene(DriveScene.Name, DriveScene.Build);
			EngineHost.RegisterScene(MainMenuScene.Name, MainMenuScene.Build);
		}
	}

	/// <summary>
	/// Plays the engine player's part: starts the boot scene on the platform given (android, the
	/// default, or iphone), runs frames and reads one command a line from standard input. It prints
	/// the sounds played and, on request, the screen; the robot prints what it receives.
	/// </summary>
	public static class Program
	{
		const float Frame = 1f / 30f;
		const string Help = "commands: tap|touch NAME, press NAME, drag NAME DX DY [STEPS], release, type NAME TEXT, alert BUTTON, back, pause, resume, "
			+ "tilt portrait|landscape, bluetooth on|off, robot connect|trick V...|battery STATE|print TEXT|sleep|gyrolimit|lose|fail|firmware VERSION|macroend|darkside, wait SECONDS, screen, objects, quit";

		static bool _pressed;
		static TextWriter _out;

		public static void Main(string[] args)
		{
			bool iphone = args.Length > 0 && args[0].ToLowerInvariant() == "iphone";
			_out = Console.Out;
			Console.SetOut(new LogSplitter(_out, Console.Error));
			EngineHost.SetPlatform(iphone ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android, false);
			AudioSource.Played += (source, clip) => _out.WriteLine("sound: " + clip.name);
			Scenes.RegisterAll();
			EngineHost.LoadFirstScene(BootScene.Name);
			// The boot scene opens the first scene at the end of its frame; that scene starts on the next,
			// and what it shows then starts on the one after.
			Step();
			Step();
			Step();
			_out.WriteLine("(" + Help + ")");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				if (Console.IsInputRedirected)
				{
					_out.WriteLine("> " + line);
				}
				if (line == "quit")
				{
					break;
				}
				try
				{
					Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
				}
				catch (Exception e)
				{
					_out.WriteLine("error: " + e.Message);
				}
			}
			EngineHost.Quit();
		}

		static void Run(string[] c)
		{
			switch (c[0])
			{
				case "tap":
				case "touch":
					Press(c[1]);
					Release();
					break;
				case "press":
					Press(c[1]);
					break;
				case "release":
					Release();
					break;
				case "drag":
					Drag(c[1], Number(c[2]), Number(c[3]), c.Length > 4 ? int.Parse(c[4]) : 5);
					break;
				case "type":
					UIInput input = Find(c[1]).GetComponent<UIInput>();
					input.Type(string.Join(" ", c, 2, c.Length - 2));
					input.Submit();
					Step();
					break;
				case "alert":
					Prime31.EtceteraAndroidManager.ClickAlertButton(c[1]);
					Step();
					break;
				case "back":
					Input.PressKey(KeyCode.Escape);
					Step();
					Input.ReleaseKey(KeyCode.Escape);
					Step();
					break;
				case "pause":
					EngineHost.Focus(false);
					EngineHost.Pause(true);
					Step();
					break;
				case "resume":
					EngineHost.Pause(false);
					EngineHost.Focus(true);
					Step();
					break;
				case "tilt":
					Input.SetAcceleration(c[1] == "landscape" ? new Vector3(-1f, 0f, 0f) : new Vector3(0f, -1f, 0f));
					EngineHost.RunFor(1f, Frame);
					break;
				case "bluetooth":
					SimulatedRobot.BluetoothState = c[1] == "off" ? BluetoothState.Powered_Off : BluetoothState.Powered_On;
					Step();
					break;
				case "robot":
					Robot(c);
					break;
				case "wait":
					EngineHost.RunFor(Number(c[1]), Frame);
					break;
				case "screen":
					PrintScreen();
					break;
				case "objects":
					foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
					{
						_out.WriteLine("  " + box.gameObject.name);
					}
					break;
				default:
					_out.WriteLine("unknown command: " + c[0]);
					break;
			}
		}

		/// <summary>
		/// What a robot sends on its own; connect waits (up to 10 s) until the game has initialized the
		/// connection.
		/// </summary>
		static void Robot(string[] c)
		{
			switch (c[1])
			{
				case "connect":
					Connect();
					break;
				case "trick":
					float[] values = new float[c.Length - 2];
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = Number(c[i + 2]);
					}
					SimulatedRobot.SendOvalNotification(values);
					break;
				case "battery":
					SimulatedRobot.SetPowerState((BatteryState)Enum.Parse(typeof(BatteryState), c[2], true));
					break;
				case "print":
					SimulatedRobot.PrintOrbBasic();
					break;
				case "sleep":
					SimulatedRobot.Sleep();
					break;
				case "gyrolimit":
					SimulatedRobot.ExceedGyroLimit(GyroLimitExceededMessage.GyroAxisLimitExceededMask.XPositive);
					break;
				case "lose":
					SimulatedRobot.Lose();
					break;
				case "fail":
					SimulatedRobot.FailConnection();
					break;
				case "firmware":
					SimulatedRobot.FirmwareVersion = c[2];
					break;
				case "macroend":
					SimulatedRobot.EndMacro();
					break;
				case "darkside":
					SimulatedRobot.IsDarkside = true;
					break;
				default:
					throw new ArgumentException("unknown robot message: " + c[1]);
			}
			Step();
		}

		/// <summary>
		/// The texts of the labels on screen and the overlays shown.
		/// </summary>
		static void PrintScreen()
		{
			foreach (AbstractShowRootBehaviour overlay in UnityEngine.Object.FindObjectsOfType<AbstractShowRootBehaviour>())
			{
				_out.WriteLine("  [" + overlay.name.Replace("(Clone)", string.Empty) + "]");
			}
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			{
				string text = label.text.Replace("\n", " ").Trim();
				if (text.Length > 0)
				{
					_out.WriteLine("  " + label.name + ": " + text);
				}
			}
			foreach (UIWidget widget in UnityEngine.Object.FindObjectsOfType<UIWidget>())
			{
				if (widget.alpha < 1f && !(widget is UILabel))
				{
					_out.WriteLine("  " + widget.name + ": alpha " + widget.alpha.ToString("0.00", CultureInfo.InvariantCulture));
				}
			}
			// A clipped panel (the points bar) shows the part of its clip region that its offset leaves in view.
			foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>())
			{
				if (panel.baseClipRegion.w > 0f)
				{
					_out.WriteLine("  " + panel.name + ": fill " + (1f + panel.clipOffset.y / panel.baseClipRegion.w).ToString("0%", CultureInfo.InvariantCulture));
				}
			}
		}

		/// <summary>
		/// A finger goes down where the object is on screen (the touch goes to whatever is on top there).
		/// </summary>
		static Vector2 Press(string name)
		{
			Release();
			GameObject go = Find(name);
			Vector2 pos = NGUITools.FindCameraForLayer(go.layer).WorldToScreenPoint(go.transform.position);
			UICamera.Press(pos);
			_pressed = true;
			Step();
			return pos;
		}

		static void Release()
		{
			if (_pressed)
			{
				_pressed = false;
				UICamera.Release();
				Step();
			}
		}

		/// <summary>
		/// Moves the finger by (dx, dy) pixels in steps, a frame each; a drag that pressed the finger
		/// itself lifts it at the end, one continuing a press keeps it down.
		/// </summary>
		static void Drag(string name, float dx, float dy, int steps)
		{
			bool held = _pressed;
			Vector2 start = held ? (Vector2)Input.mousePosition : Press(name);
			for (int i = 1; i <= steps; i++)
			{
				UICamera.Drag(start + new Vector2(dx, dy) * ((float)i / steps));
				Step();
			}
			if (!held)
			{
				Release();
			}
		}

		/// <summary>
		/// Waits (up to 10 s) for discovery to find and connect the robot and for the game to
		/// initialize the connection.
		/// </summary>
		static void Connect()
		{
			if (SimulatedRobot.Robot.IsOnline)
			{
				return;
			}
			bool initialized = false;
			EventHandler<ConnectionInitializedEventArgs> handler = (sender, e) => initialized = true;
			ConnectionControlSingleton control = ConnectionControlSingleton.Instance;
			if (control != null)
			{
				control.Initialized += handler;
			}
			for (float t = 0f; t < 10f && !initialized; t += Frame)
			{
				Step();
			}
			if (control != null)
			{
				control.Initialized -= handler;
			}
			if (!initialized)
			{
				_out.WriteLine(SimulatedRobot.Robot.IsOnline ? "(the robot connected; the game did not initialize the connection)" : "(the robot did not connect)");
			}
		}

		static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
			{
				throw new ArgumentException("nothing named " + name + " on screen");
			}
			return go;
		}

		static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		static void Step()
		{
			EngineHost.RunFrame(Frame);
		}
	}

	/// <summary>
	/// Keeps on standard output what the robot receives (and the addresses opened); the game's and
	/// the stand-ins' log lines go to standard error.
	/// </summary>
	sealed class LogSplitter : TextWriter
	{
		readonly TextWriter _out;
		readonly TextWriter _log;
		readonly StringBuilder _line = new StringBuilder();

		public LogSplitter(TextWriter output, TextWriter log)
		{
			_out = output;
			_log = log;
		}

		public override Encoding Encoding
		{
			get { return _out.Encoding; }
		}

		public override void Write(char value)
		{
			if (value != '\n')
			{
				_line.Append(value);
				return;
			}
			string line = _line.ToString().TrimEnd('\r');
			_line.Clear();
			(line.StartsWith("robot <- ") || line.StartsWith("OpenURL: ") || line.StartsWith("[Android") ? _out : _log).WriteLine(line);
		}
	}
}
