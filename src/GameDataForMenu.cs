/*
 * Gives menu scenes the plane stats by parsing the same plane CSV layout as GameDataController and
 * answering plane lookups the same way. Awake first sets plane 1's saved level to 1 when it is 0,
 * so plane 1 lookups read its first column instead of returning 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameDataForMenu : MonoBehaviour
{

    public float[,] plane1Data, plane2Data, plane3Data;

    public TextAsset planeCSV;

    private string[,] planeGridCSV;

    int nLevel;

    private static GameDataForMenu onlyOneForMenu;

    void Awake()
    {
        if(PlayerPrefs.GetInt("PLANE_1_LEVEL") == 0)
        {
            PlayerPrefs.SetInt("PLANE_1_LEVEL", 1);
        }
        readPlaneData();
    }

    private void readPlaneData()
    {
        // Three 18-row blocks at a 19-row stride, values from column 2, stored as [attribute,
        // level - 1].
        planeGridCSV = CSVReader.SplitCsvGrid(planeCSV.text);
        int levelNumber = 13;
        int rowNumber = 18;
        plane1Data = new float[rowNumber, levelNumber];
        plane2Data = new float[rowNumber, levelNumber];
        plane3Data = new float[rowNumber, levelNumber];

        for (int i = 0; i < levelNumber; i++)
        {
            for (int j = 0; j < rowNumber; j++)
            {
                plane1Data[j, i] = float.Parse(planeGridCSV[j + (rowNumber + 1) * 0, i + 2]);
                plane2Data[j, i] = float.Parse(planeGridCSV[j + (rowNumber + 1) * 1, i + 2]);
                plane3Data[j, i] = float.Parse(planeGridCSV[j + (rowNumber + 1) * 2, i + 2]);

            }
        }
    }

    /// <summary>
    /// Only the plane table is loaded here, so any other dataFile returns 0; planes 2 and 3 at
    /// saved level 0 read the last of the 13 columns.
    /// </summary>
    public float readDataForLevel(int dataFile, int kind, int attribute)
    {
        float data = 0;
        int plane1Level = PlayerPrefs.GetInt("PLANE_1_LEVEL");
        int plane2Level = PlayerPrefs.GetInt("PLANE_2_LEVEL");
        int plane3Level = PlayerPrefs.GetInt("PLANE_3_LEVEL");
        if (dataFile == (int)GameDataFile.PlaneInGame)
        {
            if (kind == 1)
            {
                if (plane1Level == 0) 
                {
                    return data;
                }
                data = plane1Data[attribute, plane1Level - 1];
            }
            else if (kind == 2)
            {
                if (plane2Level == 0)
                {
                    plane2Level = 13;
                }
                data = plane2Data[attribute, plane2Level - 1];
            }
            else if (kind == 3)
            {
                if (plane3Level == 0)
                {
                    plane3Level = 13;
                }
                data = plane3Data[attribute, plane3Level - 1];
            }
        }

        return data;
    }

}
