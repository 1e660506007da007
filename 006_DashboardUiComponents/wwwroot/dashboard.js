// The page globals Dashboard.UiComponents calls through IJSRuntime.
window.DotNetHelper = { refs: {}, setDotNetHelper(ref, id) { this.refs[id] = ref; } };

const byId = id => document.getElementById(id);
// PopupComponent's .modal element, shown and hidden without Bootstrap's script.
function showModal(el, show) {
    if (!el) return;
    el.classList.toggle('show', show);
    el.style.display = show ? 'block' : 'none';
    el.style.background = 'rgba(0,0,0,.5)';
    document.body.classList.toggle('modal-open', show);
    if (show) el.focus();
}
window.OpenModel = el => showModal(el, true);
window.CloseModel = el => showModal(el, false);
// Closes by a click on the backdrop or Escape, unless the modal says static / keyboard false.
window.AddCloseHandeling = (el, id) => {
    const close = () => window.DotNetHelper.refs[id]?.invokeMethodAsync('CloseModal');
    el.addEventListener('click', e => e.target === el && el.dataset.bsBackdrop !== 'static' && close());
    el.addEventListener('keydown', e => e.key === 'Escape' && el.dataset.bsKeyboard !== 'false' && close());
};
window.ShowPageOverFlow = show => document.body.style.overflow = show ? '' : 'hidden';
// The suggestion panel beside a column list is as tall as its cards.
window.UpdateSuggestionHeight = id => {
    const cards = byId(id + '-cards'), list = byId(id + '-suggestions');
    if (cards && list) list.style.maxHeight = Math.max(cards.offsetHeight, 200) + 'px';
};
// The panel is a Bootstrap collapse: shown while it has 'show'.
window.ToggleTableSuggestions = id => byId(id + '-suggestions')?.classList.toggle('show');
window.setDropZoneContainerWidthVairable = () => {
    const el = byId('drop-zone-container');
    if (el) document.documentElement.style.setProperty('--drop-zone-container-width', el.offsetWidth + 'px');
};
window.togglecheckClass = el => el?.classList.toggle('check');
window.triggerClickByRefrenceElement = el => el?.click();
// The query builder's buttons sit inside forms: keep them from submitting.
window.AddButtonTypeAttributeToSfQueryBuilder = () =>
    document.querySelectorAll('.e-query-builder button:not([type])').forEach(b => b.type = 'button');
