using System.Collections.Generic;
using System.Linq;
using Highway_Racer.Scripts;
using Network;
using Newtonsoft.Json;
using UnityEngine;
using Score = Network.Model.Score;


public class ScoreHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Saved scores are stored as a JSON list of ints. A null result leaves the block skipped.
        var  scores = JsonConvert.DeserializeObject<List<int>>(PlayerPrefsX.GetString("mySores"));
        
        if (scores != null)
        {
            // Duplicate score values are removed before they are wrapped in Score objects.
            scores = scores.Distinct().ToList();
            List<Score> list = new List<Score>();
            foreach (var value in scores)
            {
                list.Add(new Score{Value = value});
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
