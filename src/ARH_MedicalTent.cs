/*
 * Replaces the skill display for an infirmary target: the label, its background colour and the
 * medic slot all use the medic action's skill, while the ordinary slots get the main action's
 * skill.
 */
using UnityEngine;

public class ARH_MedicalTent : AutoRefreshingHud_CampEntity {

	#region Properties / Variables
	#region Inspector
	[SerializeField]
	protected AutoRefreshingHud_CampEntitySlot _medicSlot;
	#endregion
	#endregion


	#region AutoRefreshingHud_CampEntity
	protected override void RefreshContentSkill() {
		InfirmaryCampEntity infirmaryEntity = _targetAsCampEntity as InfirmaryCampEntity;

		// A target that is not an InfirmaryCampEntity leaves every skill display as it was.
		if (infirmaryEntity != null) {
			DataSkill skill = infirmaryEntity._ActionOnMedic._AssociatedSkill;
			// A missing medic skill shows as (MISSING!) on a black background.
			if (_associatedSkillLbl != null) _associatedSkillLbl.text = string.Format("({0})", skill != null ? skill._Name : "MISSING!");
			if (_associatedSkillBgSprt != null) _associatedSkillBgSprt.color = skill != null ? skill._Category._Color : Color.black;

			if (_slotsHuds != null) {
				for (int i = 0; i < _slotsHuds.Length; i++) {
					if (_slotsHuds[i] != null) {
						_slotsHuds[i].AssociatedSkill = infirmaryEntity._Action._AssociatedSkill;
					}
				}
			}

			if (infirmaryEntity != null) {
				_medicSlot.AssociatedSkill = skill;
			}
		}
	}
	#endregion
}
