/*
 * Registers the levels, loads the level named by the first argument or "Slot", then runs on
 * console input.
 */
using System;
using UnityEngine;

Levels.Register();
Player.Load(args.Length > 0 ? args[0] : "Slot");
Player.Run(Console.In);
