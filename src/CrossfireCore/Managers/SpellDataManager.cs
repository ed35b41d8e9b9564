/*
 * Keeps spells keyed by their tag. Addspell creates a spell or overwrites every field of an
 * existing one. Updspell changes one numeric field per event on a known spell and names that field
 * in the update. Delspell removes the spell that GetData finds for the tag.
 */
using CrossfireCore.NewClient;
using CrossfireCore.ServerInterface;

namespace CrossfireCore.Managers
{
    /// <summary>
    /// Keeps the spells of addspell, updspell and delspell.
    /// </summary>
    public class SpellDataManager : DataManager<Spell>
    {
        public SpellDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            // Matching on the tag makes a repeated addspell refresh the existing spell instead of
            // adding a second one.
            Handler.AddSpell += (s, e) => AddOrUpdateData(x => x.Tag == e.SpellTag, () => new Spell { Tag = e.SpellTag }, x =>
            {
                x.Level = e.Level;
                x.CastingTime = e.CastingTime;
                x.Mana = e.Mana;
                x.Grace = e.Grace;
                x.Damage = e.Damage;
                x.Skill = e.Skill;
                x.Path = e.Path;
                x.Face = e.Face;
                x.Name = e.Name;
                x.Description = e.Description;
                x.Usage = e.Usage;
                x.Requirements = e.Requirements;
            });
            Handler.UpdateSpell += Handler_UpdateSpell;
            Handler.DeleteSpell += (s, e) => RemoveData(GetData(x => x.Tag == e.SpellTag));
        }

        private void Handler_UpdateSpell(object sender, MessageHandler.UpdateSpellEventArgs e)
        {
            Spell spell = GetData(x => x.Tag == e.SpellTag);
            // An update for an unknown tag is ignored.
            if (spell == null)
                return;

            // The parser raises one event per field bit it finds set, so an updspell that changes
            // both mana and damage produces two separate updates here.
            switch (e.UpdateType)
            {
                case UpdateSpellTypes.Mana:
                    // The value was read as a signed 16-bit number, so narrowing it back to short
                    // loses nothing.
                    spell.Mana = (short)e.UpdateValue;
                    UpdateData(spell, nameof(Spell.Mana));
                    break;
                case UpdateSpellTypes.Grace:
                    spell.Grace = (short)e.UpdateValue;
                    UpdateData(spell, nameof(Spell.Grace));
                    break;
                case UpdateSpellTypes.Damage:
                    spell.Damage = (short)e.UpdateValue;
                    UpdateData(spell, nameof(Spell.Damage));
                    break;
            }
        }
    }
}
