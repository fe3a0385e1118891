/*
 * Writes a message to the mod's shared log, tagged with its bracketed severity.
 */
using System.Runtime.CompilerServices;
using BepInEx;
using BepInEx.Configuration;
using Obsatia;
using Obsatia.SDK;
using UnityEngine;
namespace App.Ui;

internal class ObjectLogger {
	public static void LogMessage(object a, LType b = LType.Info) {
		BepInEx.Logging.ManualLogSource log = Main.Log;
		// a must be a string or null, or this cast throws.
		log.LogMessage($"[{b}] {(string)a}");
	}
}
