using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scene's page state machine: m_pages[i] is the page of index i.
/// </summary>
public class PageManager : FSMManager {

	public List<Page> m_pages = new List<Page>();

	protected override void Init() {
		base.Init();

		for(int i = 0; i < m_pages.Count; i++) {
			if(m_pages[i] != null) {
				AddState(i, m_pages[i]);
			}
		}
	}
}
