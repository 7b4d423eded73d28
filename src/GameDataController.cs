/*
 * Loads game-balance tables from CSV text assets into float grids and answers lookups into them.
 * Plane and minion tables are parsed in Awake, boss and stage tables in Start, so boss and stage
 * lookups need Start to have run. Each grid is indexed [attribute, column]. For planes the column
 * follows the plane's saved upgrade level. For minion, boss and stage tables it follows a stage
 * index, chosen by comparing the displayed miles with the stage table's ShowMiles thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDataController : MonoBehaviour {

    public Text currentMiles;

    /// <summary>
    /// Indexed [attribute, upgrade level - 1]: 18 attributes by 13 levels.
    /// </summary>
    public float[,] plane1Data, plane2Data, plane3Data;

    /// <summary>
    /// Indexed [attribute, stage]: 9 attributes by 10 stages.
    /// </summary>
    public float[,] minion1Data, minion2Data, minion3Data, minion4Data, minion5Data;

    /// <summary>
    /// Indexed [attribute, stage]: 10 attributes by 10 stages.
    /// </summary>
    public float[,] boss1Data, boss2Data, boss3Data;

    /// <summary>
    /// 4 attributes by 10 stages; the ShowMiles row holds each stage's miles threshold.
    /// </summary>
    public float[,] levelData;

    public TextAsset planeCSV;

    public TextAsset minionCSV;

    public TextAsset bossCSV;

    public TextAsset levelCSV;

    private string[,] planeGridCSV, minionGridCSV, bossGridCSV, levelGridCSV;

    /// <summary>
    /// Stage index 0 to 9 set by chooseGameLevel and used as the column for minion, boss and stage
    /// lookups.
    /// </summary>
    int nLevel;

    private void Awake ()
    {
        readPlaneData();
        readMinionData();
    }

    private void Start()
    {
        readBossData();
        readLevelData();
    }

    private void readPlaneData()
    {
        // The grid holds three 18-row blocks, one per plane, each followed by one extra row, hence
        // the 19-row stride; values start at column 2. E.g. plane 3, attribute 5, level 1 is grid
        // cell [43, 2].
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
                 plane1Data[j, i] = float.Parse(planeGridCSV[j + (rowNumber + 1)*0, i + 2]);
                 plane2Data[j, i] = float.Parse(planeGridCSV[j + (rowNumber + 1)*1, i + 2]);
                 plane3Data[j, i] = float.Parse(planeGridCSV[j + (rowNumber + 1)*2, i + 2]);

            }
        }

    }

    private void readMinionData()
    {
        // Five 9-row blocks at a 10-row stride; minion 4, attribute 2, stage 0 comes from grid row
        // 32, column 2.
        minionGridCSV = CSVReader.SplitCsvGrid(minionCSV.text);
        int levelNumber = 10;
        int rowNumber = 9;
        minion1Data = new float[rowNumber, levelNumber];
        minion2Data = new float[rowNumber, levelNumber];
        minion3Data = new float[rowNumber, levelNumber];
        minion4Data = new float[rowNumber, levelNumber];
        minion5Data = new float[rowNumber, levelNumber];

        for (int i = 0; i < levelNumber; i++)
        {
            for (int j = 0; j < rowNumber; j++)
            {
                minion1Data[j, i] = float.Parse(minionGridCSV[j + (rowNumber + 1)*0, i + 2]);
                minion2Data[j, i] = float.Parse(minionGridCSV[j + (rowNumber + 1)*1, i + 2]);
                minion3Data[j, i] = float.Parse(minionGridCSV[j + (rowNumber + 1)*2, i + 2]);
                minion4Data[j, i] = float.Parse(minionGridCSV[j + (rowNumber + 1)*3, i + 2]);
                minion5Data[j, i] = float.Parse(minionGridCSV[j + (rowNumber + 1)*4, i + 2]);

            }
        }
    }

    private void readBossData()
    {
        // Three 10-row blocks at an 11-row stride, so boss 2's first attribute is grid row 11.
        bossGridCSV = CSVReader.SplitCsvGrid(bossCSV.text);
        int levelNumber = 10;
        int rowNumber = 10;
        boss1Data = new float[rowNumber, levelNumber];
        boss2Data = new float[rowNumber, levelNumber];
        boss3Data = new float[rowNumber, levelNumber];

        for(int i = 0; i < levelNumber; i++)
        {
            for(int j = 0; j < rowNumber; j++)
            {
                boss1Data[j, i] = float.Parse(bossGridCSV[j + (rowNumber + 1) * 0, i + 2]);
                boss2Data[j, i] = float.Parse(bossGridCSV[j + (rowNumber + 1) * 1, i + 2]);
                boss3Data[j, i] = float.Parse(bossGridCSV[j + (rowNumber + 1) * 2, i + 2]);
            }
        }

    }

    private void readLevelData()
    {
        // A single 4-row block with values from column 1, so stage i comes from column i + 1.
        levelGridCSV = CSVReader.SplitCsvGrid(levelCSV.text);
        int levelNumber = 10;
        int rowNumber = 4;
        levelData = new float[rowNumber, levelNumber];

        for (int i = 0; i < levelNumber; i++)
        {
            for (int j = 0; j < rowNumber; j++)
            {
                levelData[j, i] = float.Parse(levelGridCSV[j, i + 1]);
            }
        }

    }

    /// <summary>
    /// dataFile selects the table (1 plane, 2 minion, 3 boss, 4 stage) and kind selects the entry
    /// within it; an unmatched pair returns 0.
    /// </summary>
    public float readDataForLevel(int dataFile, int kind, int attribute)
    {
        float data = 0;
        int plane1Level = PlayerPrefs.GetInt("PLANE_1_LEVEL");
        int plane2Level = PlayerPrefs.GetInt("PLANE_2_LEVEL");
        int plane3Level = PlayerPrefs.GetInt("PLANE_3_LEVEL");
        // This runs on every call because minion, boss and stage lookups read nLevel; it needs
        // currentMiles holding an integer, and before Start loads levelData the stage stays 0.
        if (levelData != null)
        {
            chooseGameLevel();
        }
        if (dataFile == (int)GameDataFile.PlaneInGame)
        {
            if (kind == 1)
            {
                // Plane 1 at saved level 0 gives 0 for every attribute, while planes 2 and 3 at
                // level 0 read the last column; e.g. an unset PLANE_2_LEVEL reads column 12, and
                // level 3 reads column 2.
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
        else if (dataFile == (int)GameDataFile.MinionInGame)
        {
            if (kind == 1)
            {
                // Stage-based tables use nLevel directly as a 0-based column, unlike the plane
                // tables' level - 1.
                data = minion1Data[attribute, nLevel];
            }
            else if (kind == 2)
            {
                data = minion2Data[attribute, nLevel];
            }
            else if (kind == 3)
            {
                data = minion3Data[attribute, nLevel];
            }
            else if (kind == 4)
            {
                data = minion4Data[attribute, nLevel];
            }
            else if (kind == 5)
            {
                data = minion5Data[attribute, nLevel];
            }
        }
        else if(dataFile == (int)GameDataFile.BossInGame)
        {
            if (kind == (int)BossInGame.Boss1)
            {
                data = boss1Data[attribute, nLevel];
            }
            else if(kind == (int)BossInGame.Boss2)
            {
                data = boss2Data[attribute, nLevel];
            }
            else if(kind == (int)BossInGame.Boss3)
            {
                data = boss3Data[attribute, nLevel];
            }
        }
        else if(dataFile == (int)GameDataFile.LevelInGame)
        {
            if(kind == 1)
            {
                data = levelData[attribute, nLevel];
            }
        }
        return data;
    }

    private void chooseGameLevel()
    {
        // Picks the first stage whose ShowMiles threshold is above the current miles; e.g. with
        // thresholds 100, 250, 400 and 180 miles the result is stage 1.
        int currentMilesValue = int.Parse(currentMiles.text);
        if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 0])
        {
            nLevel = 0;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 1])
        {
            nLevel = 1;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 2])
        {
            nLevel = 2;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 3])
        {
            nLevel = 3;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 4])
        {
            nLevel = 4;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 5])
        {
            nLevel = 5;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 6])
        {
            nLevel = 6;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 7])
        {
            nLevel = 7;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 8])
        {
            nLevel = 8;
        }
        else if (currentMilesValue < levelData[(int)LevelAttribute.ShowMiles, 9])
        {
            nLevel = 9;
        }
        else if (currentMilesValue >= levelData[(int)LevelAttribute.ShowMiles, 9])
        {
            nLevel = 9;
        }
    }
}
