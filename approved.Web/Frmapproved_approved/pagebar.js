// 分頁列：依 divPagination 的 PageIndex / PageSize / ItemsCount 畫出頁碼連結 (default.aspx、Payee2.aspx 共用)
// 本頁網址換掉 pageIndex / selectedIndex / WIN / F 參數 (F：換頁保留已選取)
function pageUrl(extra) {
    var q = location.search.replace(/^\?/, '').split('&').filter(function (p) {
        return p && !/^(amp;)?(pageIndex|selectedIndex|WIN|F)=/i.test(p);
    });
    if (extra) q.push(extra);
    return location.pathname + '?' + q.join('&');
}
$(function () {
    var div = $('#divPagination');
    var index = parseInt(div.attr('pageindex'), 10) || 0;
    var size = parseInt(div.attr('pagesize'), 10) || 10;
    var count = parseInt(div.attr('itemscount'), 10) || 0;
    div.append('共 ' + count + ' 筆 ');
    for (var i = 0; i < Math.ceil(count / size); i++) {
        if (i === index) div.append($('<b/>').text(' ' + (i + 1) + ' '));
        else div.append($('<a/>').attr('href', pageUrl('pageIndex=' + i)).text(' ' + (i + 1) + ' '));
    }
});
