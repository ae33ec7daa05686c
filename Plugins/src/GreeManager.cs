/*
 * Builds a leaderboard name-to-id map from a text resource and keeps the object alive across scene
 * loads. It also logs in through the Gree authorizer, opens leaderboard dashboards and reports
 * scores. Both ShowLeaderboardGree and UpdateScoreGree look up ids in the map that Awake fills.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Gree;

public class GreeManager : MonoBehaviour {
		
		private const int APPLICATION_ID = 57520;
		private const string PATH_TO_FILE = "GamePreferences/";
		/// <summary>
		/// Keys are leaderboard names and values are Gree ids, read from "name=id" lines.
		/// </summary>
		private Dictionary<string,string> leaderboardsId;
		private string idUserLoged;
		private GameObject mainController;

		void Awake()
		{
				leaderboardsId = new Dictionary<string, string> ();
				LoadTextFile ();
				GameObject.DontDestroyOnLoad (this.gameObject);
		}

		/// <summary>
		/// On login, the callback stores the user id and sets the LoggedInGree preference to 1.
		/// </summary>
		void StartGree()
		{
			Gree.Authorizer.Login((Gree.User user) => {
				idUserLoged = user.id;
				PlayerPrefs.SetInt("LoggedInGree",1);
			});
		}

		public void ShowLeaderboardGree(string leaderboardName)
		{
				if(Gree.Authorizer.IsAuthorized()){

						Hashtable args = new Hashtable();
						args.Add("app_id", APPLICATION_ID);
						args.Add("user_id", idUserLoged);
						// The indexer throws if the name is not a key in the map.
						args.Add("leaderboard_id", leaderboardsId[leaderboardName]);
						args.Add("KeyMode", "3");

						Gree.Dashboard.Launch(args);
				}

				else if(Application.loadedLevelName.Equals("MainMenu")){
					GameObject.Find("MainMenuController").SendMessage("CheckLoginGree");
				}

		}

		/// <summary>
		/// Input is "points|key", so "1500|Level1" reports 1500 to the board mapped from Level1.
		/// Unknown keys are ignored.
		/// </summary>
		public void UpdateScoreGree(string str)
		{
				string[] parts = str.Split('|');

				long point = long.Parse(parts[0]);
				string key = parts[1];

				if (leaderboardsId.ContainsKey (key)) 
				{
						Score score = new Score (leaderboardsId [key], point);
						score.ReportScore ((bool success) => {
								Debug.Log ("ReportScore(point) = " + point + " " + success);
						});
				}
		}

		void LoadTextFile()
		{
				StringReader reader = null;

				TextAsset asset = (TextAsset)Resources.Load(PATH_TO_FILE+"LeaderboardsGree", typeof(TextAsset));
				if (asset != null)
						reader = new StringReader(asset.text);

				if (reader == null)
				{
						Debug.Log("LeaderboardsGree.txt not found or not readable");
				}
				else
				{
						string line=reader.ReadLine();
						while(line != null)
						{
								string[] parts = line.Split('=');
								// Each line needs an '=' and a name not seen before, or Add and
								// the index throw.
								leaderboardsId.Add(parts[0], parts[1]);
								line = reader.ReadLine();
						}
						reader.Close();
				}		
		}
}
