/*
 * Checks that saved preferences reach the file in encrypted form and are read back by a new
 * Runner.
 */
using System.IO;
using DataSEED;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SaveTests
	{
		[Fact]
		public void Saves_Are_Encrypted_And_Survive_A_Restart()
		{
			string path = Path.GetTempFileName();
			try
			{
				Runner runner = new Runner(path, new StringWriter());
				runner.Boot();
				runner.Execute("wait 2.5");
				runner.Execute("send Button_Option Show_Option_Popup");
				runner.Execute("send Toggle_BGM Set_Touch");
				string file = File.ReadAllText(path);
				Assert.DoesNotContain("BGM_Sound", file);
				Assert.DoesNotContain("False", file);
				// The same key encrypts the lookup name and decrypts the stored value, and the
				// file contains neither the plain name nor the plain value.
				byte[] key = new byte[16];
				Assert.Equal("False", SEED.Decrypt(PlayerPrefs.GetString(SEED.Encrypt("BGM_Sound", key)), key));

				// Dropping the path before DeleteAll empties the prefs in memory, so the False
				// read by the second Runner must come from the file, which is deleted either way.
				Engine.PrefsPath = null;
				PlayerPrefs.DeleteAll();
				StringWriter output = new StringWriter();
				runner = new Runner(path, output);
				runner.Boot();
				runner.Execute("wait 2.5");
				runner.Execute("data BGM_Sound");
				Assert.Contains("BGM_Sound = False", output.ToString());
				Assert.False(SoundManager.GetInstance().IsBGM());
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
