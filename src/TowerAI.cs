using UnityEngine;

/// <summary>
/// Tower whose stats are scaled by research levels after the base setup.
/// </summary>
public class TowerAI : AI
{
    public Game.TypeTower type_tower;
    public int cost;

    private Game g;

    protected override void Start()
    {
        enemy_tag = "enemy";
        // enemy_tag must be set before base.Start. base.Start copies health and armor into the
        // current values, so the research scaling must come after it.
        base.Start();
        g = FindObjectOfType<Game>();

        UpdateSetings(ref current_armor, GetReserchLevel(Game.TypeReserch.ARMOR));
        UpdateSetings(ref current_health, GetReserchLevel(Game.TypeReserch.HEALTH));
        UpdateSetings(ref max_attack_distance, GetReserchLevel(Game.TypeReserch.RADIUS));
        UpdateSetings(ref shots_per_minute, GetReserchLevel(Game.TypeReserch.RATE));
        // Recomputed because base.Start derived the interval from the unscaled rate.
        time_between_shots = 60 / shots_per_minute;
        UpdateSetings(ref damage, GetReserchLevel(Game.TypeReserch.DAMAGE));
    }

    // уничтожение юнита, с оставлением после себя платформы    

    protected override void DestroyThisUnit()
    {
        // спавн платформы (на которой юнит стоял до этого)

        GameObject tower_platform = Instantiate(g.prefabPlatform, transform.position, transform.rotation);
        // The platform stays inactive until the tower's own destruction has been issued.
        tower_platform.SetActive(false);

        base.DestroyThisUnit();
        tower_platform.SetActive(true);
    }

    // расчет данных, в случае если были проведены исследования

    private int GetReserchLevel(Game.TypeReserch type_reserch)
    {
        // The lookup key is the tower's key followed by the research key.
        string search_key = Game.tower_key[type_tower] + Game.reserch_key[type_reserch];
        return Game.GetCurrentLvlFromResearchKey(search_key);
    }

    // расчет прочих характеристик брони, скорострельности и урона

    private void UpdateSetings(ref float param, int reserch_level)
    {
        // For example, level 2 with a multiplier of 0.1 gives ×1.2. Level 0 leaves the value
        // unchanged.
        param = param * (1 + reserch_level * Game.reserch_multipler);
    }

}
