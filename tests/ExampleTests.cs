using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The example's session, played by its player by taps, twice on one data folder.</summary>
public class ExampleTests : GameTest {
	List<string> Session(float seconds) {
		StringWriter output = new StringWriter();
		Program.Run(dataPath, seconds, output);
		Assert.Empty(EngineHost.Errors);
		return new List<string>(output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
	}

	static string Title(string line) { return line.Substring(line.IndexOf(" title ") + 7).Trim(); }

	[Fact]
	public void ASessionLandsParksAndCountsFlightsAndTheNextRunStartsFromItsSave() {
		List<string> first = Session(720);
		// The first arrival, as the list shows it: "MM:SS  list CODE    MODEL APPROACH".
		string arrival = first.Find(l => l.EndsWith("APPROACH")).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[2];
		foreach(string status in new[] { "CLEARED TO LAND", "TAXI GATE", "PARKED GATE" }) Assert.Contains(first, l => l.Contains("list " + arrival) && l.Contains(status));
		Assert.Contains(first, l => l.Contains("AIRCRAFT 1/3"));
		Assert.Contains(first, l => l.Contains("YOU NEED 1500 MORE COINS"));
		Assert.Contains(first, l => l.Contains("KeyCockpit") && l.Contains("cockpit view 1, sounds"));
		Assert.Contains(first, l => l.Contains("NEW LEVEL 2"));
		Assert.Contains(first, l => l.EndsWith("tower           RAIN"));
		// Answered as they wait, no departure is delayed.
		Assert.DoesNotContain(first, l => l.EndsWith("DELAYED"));
		// Signed in as the menu does, the level-up reached the service.
		IAchievement[] achievements = null;
		Social.LoadAchievements(a => achievements = a);
		Assert.Equal(100, Array.Find(achievements, a => a.id == "ACH_LEVEL_UP").percentCompleted);
		Assert.EndsWith("scene           main_menu", first[first.Count - 1]);
		string saved = Title(first.FindLast(l => l.Contains(" title ")));
		Assert.StartsWith("LEVEL 2", saved);
		List<string> second = Session(10);
		Assert.Equal(saved, Title(second.Find(l => l.Contains(" title "))));
		// The pad is tapped once the 1000 coins are counted.
		Assert.Contains(second, l => l.Contains("YOU NEED 500 MORE COINS"));
	}
}
