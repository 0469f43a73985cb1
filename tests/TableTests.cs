/*
 * Builds monsters for every stage of the 23 maps and checks their counts against the loaded
 * tables.
 */
using Xunit;

/// <summary>
/// The data tables in src/Resources/CSV, as Boot.Start loaded them.
/// </summary>
public class TableTests
{
    [Fact]
    public void EveryStageOfEveryMap_BuildsItsMonsters()
    {
        Play.NewHero();
        for (int map = 1; map <= 23; map++)
        {
            Assert.Equal(6, MapData.GetMaxLevel(map));
            for (int level = 1; level <= MapData.GetMaxLevel(map); level++)
            {
                MonsterManager.CreateMonster(map, level);
                // Stages 1 to 5 hold as many monsters as their number and stage 6 holds one: 6 % 6
                // is 0, so 1 is expected.
                Assert.Equal(level % 6 == 0 ? 1 : level % 6, MonsterManager.mMonsters.Count);
            }
        }
        Assert.Equal("黑翼之巢", MapData.GetMapDataByMapID(23).mName);
    }
}
