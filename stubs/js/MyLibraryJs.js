// Stand-in for the organisation's MyLibraryJs client library (JqPluginExt: open and close the page's kendo window).
var MyLibraryJs = MyLibraryJs || {};
MyLibraryJs.JqPluginExt = {
    // 在視窗 (預設 #win1) 開啟網址
    fnKendoWindowOpen: function (url, title, selector) {
        var win = $(selector || '#win1').kendoWindow({ visible: false }).data('kendoWindow');
        win.title(title || '');
        win.refresh({ url: url });
        win.center().open();
        return win;
    },
    // 關閉本頁開啟的視窗
    fnKendoWindowClose: function (selector) {
        $(selector || '.k-window-standin').each(function () {
            var win = $(this).data('kendoWindow');
            if (win) win.close();
        });
    }
};
